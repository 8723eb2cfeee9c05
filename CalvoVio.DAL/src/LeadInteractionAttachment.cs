using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// File attached to a lead interaction, located by its stored path.
    /// </summary>
    public class LeadInteractionAttachment
    {
        [Key]
        public int LeadFileID { get; set; }
        public int LeadID { get; set; }
        public string ExportFilePath { get; set; }   //Will store file path
        public string FileType { get; set; }
        public string DocumentName { get; set; }   //Will store Document Name
    }
}
