/*
 * Pairs a report viewer ID with its name.
 */
namespace CalvoVio.Model.DTO
{
    public class SystemReportViewerModel
    {
        public int ReportViewerID { get; set; }
        public string ReportViewerName { get; set; }
    }
}
