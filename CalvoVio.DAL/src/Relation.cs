/*
 * Stores one relation with its names, contact details, a main address, a separate postal address,
 * direct debit details, comments and language. Its ties to a user, a relation type, a country, a
 * postal country and a gender are plain nullable int IDs, with no navigation properties.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    using System.ComponentModel.DataAnnotations;

    public class Relation : BaseModel<Nullable<int>>
    {
        [Key]
        public int RelationID { get; set; }
        public string RelationName { get; set; }
        public string EmailAddress { get; set; }
        public string ExternalReference { get; set; }
        public Nullable<int> UserID { get; set; }
        /// <summary>
        /// This single RelationTypeID sits beside RelationTypeMapping, which can pair one
        /// RelationID with several type IDs, and nothing in this class keeps the two in agreement.
        /// </summary>
        public Nullable<int> RelationTypeID { get; set; }
        public string City { get; set; }
        public string Phone { get; set; }
        public string Zipcode { get; set; }
        public string Street { get; set; }
        public string HouseNr { get; set; }
        public string HouseNrExt { get; set; }
        public string ChangeSource { get; set; }
        public string SearchCode { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Address { get; set; }
        public string PhoneAlternative { get; set; }
        public string PhoneMobile { get; set; }
        public Nullable<System.DateTime> DateOfBirth { get; set; }
        public Nullable<int> CountryID { get; set; }
        public string EmailAddressAlternative { get; set; }
        /// <summary>
        /// PostalAddressDiff is a nullable flag stored apart from the Postal fields, and nothing
        /// here clears or copies those fields when the flag changes.
        /// </summary>
        public Nullable<bool> PostalAddressDiff { get; set; }
        public string PostalAddress { get; set; }
        public string PostalStreet { get; set; }
        public string PostalHouseNr { get; set; }
        public string PostalHouseNrExt { get; set; }
        public string PostalPostalCode { get; set; }
        /// <summary>
        /// IBAN is a plain string, and this class applies no format check to it.
        /// </summary>
        public string IBAN { get; set; }
        public Nullable<bool> DirectDebit { get; set; }
        /// <summary>
        /// DirectDebitAscriptionDiff likewise stands apart from DirectDebitAscription and the other
        /// direct debit fields.
        /// </summary>
        public Nullable<bool> DirectDebitAscriptionDiff { get; set; }
        public string DirectDebitAscription { get; set; }
        public string DirectDebitAddress { get; set; }
        public string DirectDebitPostalCode { get; set; }
        public string Comments { get; set; }
        public Nullable<int> PostalCountryID { get; set; }
        public string PostalCity { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<int> GenderID { get; set; }
        public string DirectDebitCity { get; set; }
        public string DirectDebitEmailAddress { get; set; }
        public string DirectDebitPhone { get; set; }
        public Nullable<int> LanguageID { get; set; }
    }
}
