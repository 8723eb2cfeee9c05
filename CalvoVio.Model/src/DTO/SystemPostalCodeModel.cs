/*
 * Holds one postal code entry with its city, street, a type number and a house number range, plus
 * audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class SystemPostalCodeModel
    {
        public int SystemPostalCodeID { get; set; }
        public string PostalCode { get; set; }
        public string PostalCodeCity { get; set; }
        public int PostalCodeType { get; set; }
        /// <summary>
        /// From and To are separate ints; nothing here ensures From is not above To.
        /// </summary>
        public int PostalCodeHouseNrFrom { get; set; }
        public int PostalCodeHouseNrTo { get; set; }
        public string PostalCodeStreet { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
    }
}
