/*
 * Describes one equipment type by id, name and description, with an active flag, an external
 * reference string and nullable audit user ids and timestamps.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class EquipmentTypeModel
    {
        public int EquipmentTypeID { get; set; }
        public string EquipmentTypeName { get; set; }
        public string EquipmentTypeDescription { get; set; }
        public bool IsActive { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string ExternalReference { get; set; }
    }
}
