namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for event scheduling log records.
    /// </summary>
    public interface IEventSchedulingLogRepository
    {
    }
}
