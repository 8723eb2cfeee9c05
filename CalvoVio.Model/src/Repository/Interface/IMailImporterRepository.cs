namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for mail importer records.
    /// </summary>
    public interface IMailImporterRepository
    {
    }
}
