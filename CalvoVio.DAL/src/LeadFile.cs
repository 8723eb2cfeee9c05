/*
 * Records one file tied to a lead, with its export path, file type, document name and external
 * reference; LeadID is required.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class LeadFile : BaseModel<Nullable<int>>
    {
        [Key]
        public int LeadFileID { get; set; }
        public int LeadID { get; set; }
        public string ExportFilePath { get; set; }
        public string FileType { get; set; }
        public string DocumentName { get; set; }
        public string ExternalReference { get; set; }
    }
}
