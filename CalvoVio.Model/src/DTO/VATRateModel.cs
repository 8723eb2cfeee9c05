/*
 * Describes a VAT rate with a validity window from ValidFrom to ValidTo, an active flag, a
 * soft-delete flag and an external reference.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class VATRateModel
    {
        public int VATRateID { get; set; }
        public string VATRateName { get; set; }
        public string VATRateDescription { get; set; } 
        /// <summary>
        /// Whole-number percentage, so a rate such as 5.5 cannot be stored here.
        /// </summary>
        public int VATRatePercentage { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }
        public bool IsActive { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public bool? IsDeleted { get; set; }
        public string ExternalReference { get; set; }
    }

}
