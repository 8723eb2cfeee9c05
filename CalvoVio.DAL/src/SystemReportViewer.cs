/*
 * Pairs a report viewer ID, the key, with its name.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class SystemReportViewer
    {
        [Key]
        public int ReportViewerID { get; set; }
        public string ReportViewerName { get; set; }
    }
}
