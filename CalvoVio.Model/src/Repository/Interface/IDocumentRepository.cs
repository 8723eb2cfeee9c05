namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for document records.
    /// </summary>
    public interface IDocumentRepository
    {
    }
}
