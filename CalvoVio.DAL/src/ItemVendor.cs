/*
 * Links an item to a vendor with an ItemVendorReference string and an active flag; both IDs are
 * required.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class ItemVendor : BaseModel<Nullable<int>>
    {
        [Key]
        public int ItemVendorID { get; set; }
        public int VendorID { get; set; }
        public int ItemID { get; set; }
        public string ItemVendorReference { get; set; }
        public bool IsActive { get; set; }
    }
}
