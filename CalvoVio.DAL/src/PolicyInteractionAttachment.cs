using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// File attached to a policy interaction, located by its stored path.
    /// </summary>
    public class PolicyInteractionAttachment
    {
        [Key]
        public int PolicyFileID { get; set; }
        public int PolicyID { get; set; }
        public string ExportFilePath { get; set; }   //Will store file path
        public string FileType { get; set; }
        public string DocumentName { get; set; }   //Will store Document Name
    }
}
