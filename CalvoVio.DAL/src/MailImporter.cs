/*
 * Configuration row naming a mailbox, an application string and a subject filter, with an active
 * flag that defaults to false.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class MailImporter : BaseModel<int?>
    {
        [Key]
        public int MailImporterID { get; set; }
        public string MailBox { get; set; }
        public string Application { get; set; }
        public string SubjectFilter { get; set; }
        public bool IsActive { get; set; }
    }
}
