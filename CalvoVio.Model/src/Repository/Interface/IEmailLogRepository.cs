namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for email log records.
    /// </summary>
    public interface IEmailLogRepository
    {
    }
}
