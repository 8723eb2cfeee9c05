namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for notification records.
    /// </summary>
    public interface INotificationRepository
    {
    }
}
