/*
 * Links a vendor to a plan by ID, with the vendor's reference for it and an active flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class PlanVendor : BaseModel<int?>
    {
        [Key]
        public int PlanVendorID { get; set; }	
        public int VendorID { get; set; }	
        public int PlanID { get; set; }	
        public string PlanVendorReference { get; set; }	
        public bool IsActive { get; set; }	
    }
}
