/*
 * Entity for a file attached to an equipment item through EquipmentID, with path, display name and
 * attachment type link.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class EquipmentAttachment:BaseModel<int?>
    {
        [Key]
        public int EquipmentsAttachmentID { get; set; }
        public string EquipmentAttachmentPath { get; set; }
        public int EquipmentID { get; set; }
        public string AttachmentName { get; set; }
        public int AttachmentTypeID { get; set; }
    }
}
