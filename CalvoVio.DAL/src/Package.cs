/*
 * Defines a package with name, description, code and comments, internal and external prices, a VAT
 * rate ID, and active and nullable deleted flags.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class Package : BaseModel<int?>
    {
        [Key]
        public int PackageID {get; set;}
        public string PackageName {get; set;}                                                                                                  
        public string PackageDescription {get; set;}	
        /// <summary>
        /// Prices are decimal, so an amount such as 19.99 is held exactly, without binary
        /// floating-point rounding.
        /// </summary>
        public decimal PackagePrice {get; set;}	
        public int VATRateID {get; set;}	
        public decimal PackagePriceExternal {get; set;}	
        public string PackageCode {get; set;}
        public bool IsActive {get; set;}	
        public string Comments {get; set;}
        public bool? IsDeleted {get; set;}
    }
}
