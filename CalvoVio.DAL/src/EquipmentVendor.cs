/*
 * Links a vendor ID to an equipment ID, with a reference string and an active flag; it derives
 * from BaseModel<int?>.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class EquipmentVendor : BaseModel<int?>
    {
        [Key]
        public int EquipmentVendorID { get; set; }
        public int VendorID { get; set; }
        public int EquipmentID { get; set; }
        public string EquipmentVendorReference { get; set; }
        public bool IsActive { get; set; }
    }
}
