/*
 * Entity for a company's name, address, portal, phone and email, linked to a country and a user by
 * int ids.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class CompanyInformation : BaseModel<int?>
    {
        [Key]
        public int CompanyID { get; set; }

        public DateTime? RelationSince { get; set; }

        public string CompanyName { get; set; }

        public string HqAddress { get; set; }

        public string Portal { get; set; }

        /// <summary>
        /// CountryID and UserID are non-nullable ints, so unset they read as 0.
        /// </summary>
        public int CountryID { get; set; }

        public string PhoneNumber { get; set; }

        public string CompanyEmail { get; set; }

        public int UserID { get; set; }
    }
}
