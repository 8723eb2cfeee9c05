namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for document permission records.
    /// </summary>
    public interface IDocumentPermissionRepository
    {
    }
}
