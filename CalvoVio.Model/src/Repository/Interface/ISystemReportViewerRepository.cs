namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for system report viewer records.
    /// </summary>
    public interface ISystemReportViewerRepository
    {
    }
}
