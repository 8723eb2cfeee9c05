namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for document category records.
    /// </summary>
    public interface IDocumentCategoryRepository
    {
    }
}
