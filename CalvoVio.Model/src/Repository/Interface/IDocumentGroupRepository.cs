namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for document group records.
    /// </summary>
    public interface IDocumentGroupRepository
    {
    }
}
