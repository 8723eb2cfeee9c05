/*
 * Describes a VAT rate with a name, description, validity span, external reference, and active and
 * deleted flags.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class VATRate : BaseModel<int?>
    {
        [Key]
        public int VATRateID { get; set; }
        public string VATRateName { get; set; }
        public string VATRateDescription { get; set; }
        /// <summary>
        /// VATRatePercentage is an int, so 21 can be stored but 5.5 cannot. ValidFrom and ValidTo
        /// are both required dates.
        /// </summary>
        public int VATRatePercentage { get; set; }
        public System.DateTime ValidFrom { get; set; }
        public System.DateTime ValidTo { get; set; }
        public bool IsActive { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public string ExternalReference { get; set; }
    }
}
