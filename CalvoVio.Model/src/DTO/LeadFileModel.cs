/*
 * Plain data holder for one file of a lead: its export path, file type, document name, external
 * reference and nullable creation and update stamps.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class LeadFileModel
    {
        public int LeadFileID { get; set; }
        public int LeadID { get; set; }
        public string ExportFilePath { get; set; }
        public string FileType { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string DocumentName { get; set; }
        public string ExternalReference { get; set; }
    }
}
