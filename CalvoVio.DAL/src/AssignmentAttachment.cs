/*
 * Entity linking a stored attachment path and name to an assignment and an attachment type by
 * required int ids.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class AssignmentAttachment : BaseModel<int?>
    {
        [Key]
          public int AssignmentAttachmentID { get; set; }

          public string AssignmentAttachmentPath { get; set; }

          public int AssignmentID { get; set; }

          public string AttachmentName { get; set; }
         
          public int AttachmentTypeID { get; set; }
    }
}
