namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for notification log records.
    /// </summary>
    public interface INotificationLogRepository
    {
    }
}
