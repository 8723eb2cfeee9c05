/*
 * Attaches a file path and a name to a plan by PlanID, with a required attachment type ID.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class PlanAttachment : BaseModel<int?>
    {
        [Key]
        public int PlanAttachmentID { get; set; }
        public string PlanAttachmentPath { get; set; }
        public int PlanID { get; set; }
        public string AttachmentName { get; set; }
        public int AttachmentTypeID { get; set; }
    }
}
