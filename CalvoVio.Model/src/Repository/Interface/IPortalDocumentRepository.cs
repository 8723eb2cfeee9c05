namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for portal document records.
    /// </summary>
    public interface IPortalDocumentRepository
    {
    }
}
