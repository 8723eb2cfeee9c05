namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for email import records.
    /// </summary>
    public interface IEmailImportRepository
    {
    }
}
