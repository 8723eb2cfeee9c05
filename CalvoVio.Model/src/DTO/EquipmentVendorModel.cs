/*
 * Carries one link between an equipment record and a vendor, with the vendor's relation name, a
 * reference string, an active flag, and optional audit timestamps and user IDs.
 */
using System;

namespace CalvoVio.Model.DTO
{
   public class EquipmentVendorModel
    {
        public int EquipmentVendorID { get; set; }

        public int VendorID { get; set; }

        public string RelationName { get; set; }
        
        public int EquipmentID { get; set; }
        
        public string EquipmentVendorReference { get; set; }
        
        public bool IsActive { get; set; }

        /// <summary>
        /// The audit fields are nullable, so a record can exist without creation or update details.
        /// </summary>
        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public int? UpdatedUser { get; set; }

        public int? CreatedUser { get; set; }
    }
}
