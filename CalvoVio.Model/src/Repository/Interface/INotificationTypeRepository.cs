namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for notification type records.
    /// </summary>
    public interface INotificationTypeRepository
    {
    }
}
