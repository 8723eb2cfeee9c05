namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for synergy portal folder records.
    /// </summary>
    public interface ISynergyPortalFolderRepository
    {
    }
}
