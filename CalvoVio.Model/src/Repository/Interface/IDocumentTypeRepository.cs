namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for document type records.
    /// </summary>
    public interface IDocumentTypeRepository
    {
    }
}
