/*
 * Describes one postal code entry by code, city, street and an integer type. It also gives a
 * house-number span from PostalCodeHouseNrFrom to PostalCodeHouseNrTo.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class SystemPostalCode : BaseModel<int?>
    {
        [Key]
        public int SystemPostalCodeID { get; set; }
        public string PostalCode { get; set; }
        public string PostalCodeCity { get; set; }
        public int PostalCodeType { get; set; }
        /// <summary>
        /// Both bounds are non-nullable ints, so an unset bound reads as 0.
        /// </summary>
        public int PostalCodeHouseNrFrom { get; set; }
        public int PostalCodeHouseNrTo { get; set; }
        public string PostalCodeStreet { get; set; }
    }
}
