/*
 * Plain data holder linking an item to a vendor, with the relation name, the vendor's reference
 * for the item, an active flag and audit stamps.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ItemVendorModel
    {
        public int ItemVendorID { get; set; }
        public int VendorID { get; set; }
        public string RelationName { get; set; }
        public int ItemID { get; set; }
        public string ItemVendorReference { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public bool IsActive { get; set; }
    }
}
