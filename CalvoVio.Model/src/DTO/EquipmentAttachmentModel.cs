/*
 * Holds one attachment linked to an equipment record: the attachment's own id, path and name, the
 * equipment's id and code, the attachment type's id and name, and nullable audit user ids and
 * timestamps, with no logic.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class EquipmentAttachmentModel
    {
        public int EquipmentsAttachmentID { get; set; }

        public string EquipmentAttachmentPath { get; set; }

        public int EquipmentID { get; set; }

        public string EquipmentCode { get; set; }

        public string AttachmentName { get; set; }

        public int AttachmentTypeID { get; set; }

        public string AttachmentTypeName { get; set; }

        public int? CreatedUser { get; set; }

        public int? UpdatedUser { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }
    }
}
