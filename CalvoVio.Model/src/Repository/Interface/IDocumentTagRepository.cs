namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for document tag records.
    /// </summary>
    public interface IDocumentTagRepository
    {
    }
}
