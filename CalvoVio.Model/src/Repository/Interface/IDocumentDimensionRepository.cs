namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for document dimension records.
    /// </summary>
    public interface IDocumentDimensionRepository
    {
    }
}
