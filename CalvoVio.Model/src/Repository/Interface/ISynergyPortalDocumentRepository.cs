namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for synergy portal document records.
    /// </summary>
    public interface ISynergyPortalDocumentRepository
    {
    }
}
