/*
 * Links a vendor to a package by ID, with the vendor's reference for it and an active flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class PackageVendor : BaseModel<int?>
    {
        [Key]
        public int PackageVendorID {get; set;}	
        public int VendorID {get; set;}	
        public int PackageID {get; set;}	
        public string PackageVendorReference {get; set;}	
        public bool IsActive {get; set;}
    }
}
