/*
 * Lookup entity naming an attachment type, with nullable active and deleted flags where null is
 * distinct from false.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class AttachmentType : BaseModel<int?>
    {
        [Key]
        public int AttachmentTypeID { get; set; }

        public string AttachmentTypeName { get; set; }

        public bool? IsActive { get; set; }

        public bool? IsDeleted { get; set; }
    }
}
