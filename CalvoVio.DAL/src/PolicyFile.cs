/*
 * Records an exported file for a policy, with its path, type, number and document name; the policy
 * ID is optional.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class PolicyFile : BaseModel<int?>
    {
        [Key]
        public int PolicyFileID { get; set; }
        public int? PolicyID { get; set; }
        public string ExportFilePath { get; set; }   //Will store file path
        public string FileType { get; set; }
        /// <summary>
        /// ExportFileNo is held as text, not as a number.
        /// </summary>
        public string ExportFileNo { get; set; }
        public string DocumentName { get; set; }   //Will store Document Name
    }
}
