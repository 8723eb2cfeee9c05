namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for portal document permission records.
    /// </summary>
    public interface IPortalDocumentPermissionRepository
    {
    }
}
