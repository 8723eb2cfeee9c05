using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This entity class used to  hold the fields related to Relation.
    /// </summary>
    public class RelationModel
    {
        /// <summary>
        /// Get and Set the RelationID
        /// </summary>
        public int RelationID { get; set; }
        /// <summary>
        /// Get and Set the RelationName
        /// </summary>
        public string RelationName { get; set; }
        /// <summary>
        /// Get and Set the EmailAddress
        /// </summary>
        public string EmailAddress { get; set; }
        /// <summary>
        /// Get and Set the ExternalReference
        /// </summary>
        public string ExternalReference { get; set; }
        /// <summary>
        /// Get and Set the UserID
        /// </summary>
        public int? UserID { get; set; }
        /// <summary>
        /// Get and Set the DisplayName
        /// </summary>
        public string DisplayName { get; set; }
        /// <summary>
        /// Get and Set the RealtionTypeID
        /// </summary>
        public int? RelationTypeID { get; set; }
        /// <summary>
        /// Get and Set the StrRelationTypeIDs
        /// </summary>
        public string StrRelationTypeIDs { get; set; }
        /// <summary>
        /// Get and Set the RelationTypeName
        /// </summary>
        public string RelationTypeName { get; set; }
        /// <summary>
        /// Get and Set the City
        /// </summary>
        public string City { get; set; }
        /// <summary>
        /// Get and Set the Phone
        /// </summary>
        public string Phone { get; set; }
        /// <summary>
        /// Get and Set the Zipcode
        /// </summary>
        public string Zipcode { get; set; }
        /// <summary>
        /// Get and Set the Street
        /// </summary>
        public string Street { get; set; }
        /// <summary>
        /// Get and Set the HouseNr
        /// </summary>
        public string HouseNr { get; set; }
        /// <summary>
        /// Get and Set the HouseNrExt
        /// </summary>
        public string HouseNrExt { get; set; }
        /// <summary>
        /// Get and Set the ChangeSource
        /// </summary>
        public string ChangeSource { get; set; }
        /// <summary>
        /// Get and Set the SearchCode
        /// </summary>
        public string SearchCode { get; set; }
        /// <summary>
        /// Get and Set the FirstName
        /// </summary>
        public string FirstName { get; set; }
        /// <summary>
        /// Get and Set the MiddleName
        /// </summary>
        public string MiddleName { get; set; }
        /// <summary>
        /// Get and Set the LastName
        /// </summary>
        public string LastName { get; set; }
        /// <summary>
        /// Get and Set the Address
        /// </summary>
        public string Address { get; set; }
        /// <summary>
        /// Get and Set the PhoneAlternative
        /// </summary>
        public string PhoneAlternative { get; set; }
        /// <summary>
        /// Get and Set the PhoneMobile
        /// </summary>
        public string PhoneMobile { get; set; }
        /// <summary>
        /// Get and Set the DateOfBirth
        /// </summary>
        public DateTime? DateOfBirth { get; set; }
        /// <summary>
        /// Get and Set the CountryID
        /// </summary>
        public int? CountryID { get; set; }
        /// <summary>
        /// Get and Set the EmailAddressAlternative
        /// </summary>
        public string EmailAddressAlternative { get; set; }
        /// <summary>
        /// Get and Set the PostalAddressDiff
        /// </summary>
        public bool? PostalAddressDiff { get; set; }
        /// <summary>
        /// Get and Set the PostalAddress
        /// </summary>
        public string PostalAddress { get; set; }
        /// <summary>
        /// Get and Set the PostalStreet
        /// </summary>
        public string PostalStreet { get; set; }
        /// <summary>
        /// Get and Set the PostalHouseNr
        /// </summary>
        public string PostalHouseNr { get; set; }
        /// <summary>
        /// Get and Set the PostalHouseNrExt
        /// </summary>
        public string PostalHouseNrExt { get; set; }
        /// <summary>
        /// Get and Set the PostalPostalCode
        /// </summary>
        public string PostalPostalCode { get; set; }
        /// <summary>
        /// Get and Set the IBAN
        /// </summary>
        public string IBAN { get; set; }
        /// <summary>
        /// Get and Set the DirectDebit
        /// </summary>
        public bool? DirectDebit { get; set; }
        /// <summary>
        /// Get and Set the DirectDebitAscriptionDiff
        /// </summary>
        public bool? DirectDebitAscriptionDiff { get; set; }
        /// <summary>
        /// Get and Set the DirectDebitAscription
        /// </summary>
        public string DirectDebitAscription { get; set; }
        /// <summary>
        /// Get and Set the DirectDebitAddress
        /// </summary>
        public string DirectDebitAddress { get; set; }
        /// <summary>
        /// Get and Set the DirectDebitPostalCode
        /// </summary>
        public string DirectDebitPostalCode { get; set; }
        /// <summary>
        /// Get and Set the Comments
        /// </summary>
        public string Comments { get; set; }
        /// <summary>
        /// Get and Set the PostalCountryID
        /// </summary>
        public int? PostalCountryID { get; set; }
        /// <summary>
        /// Get and Set the RelationUserID
        /// </summary>
        public string RelationUserID { get; set; }
        /// <summary>
        /// Get and Set the CountryName
        /// </summary>
        public string CountryName { get; set; }
        /// <summary>
        /// Get and Set the PostalCountryName
        /// </summary>
        public string PostalCountryName { get; set; }
        /// <summary>
        /// Get and Set the CreatedUser
        /// </summary>
        public int? CreatedUser { get; set; }
        /// <summary>
        /// Get and Set the UpdatedUser
        /// </summary>
        public int? UpdatedUser { get; set; }
        /// <summary>
        /// Get and Set the CreatedAt
        /// </summary>
        public DateTime? CreatedAt { get; set; }
        /// <summary>
        /// Get and Set the UpdatedAt
        /// </summary>
        public DateTime? UpdatedAt { get; set; }
        /// <summary>
        /// Get and Set the PostalCity
        /// </summary>
        public string PostalCity { get; set; }
        /// <summary>
        /// Get and Set the stringDateOfBirth
        /// </summary>
        public string StringDateOfBirth { get; set; }
        /// <summary>
        /// Get and Set the IsActive
        /// </summary>
        public bool? IsActive { get; set; }
        /// <summary>
        /// Get and Set the GenderID
        /// </summary>
        public int? GenderID { get; set; }
        /// <summary>
        /// Get and Set the Gender Name
        /// </summary>
        public string GenderName { get; set; }
        /// <summary>
        /// Get and Set the DirectDebitCity
        /// </summary>
        public string DirectDebitCity { get; set; }
        /// <summary>
        /// Get and Set the DirectDebitEmailAddress
        /// </summary>
        public string DirectDebitEmailAddress { get; set; }
        /// <summary>
        /// Get and Set the DirectDebitPhone
        /// </summary>
        public string DirectDebitPhone { get; set; }
        /// <summary>
        /// Get and Set the LanguageID
        /// </summary>
        public int? LanguageID { get; set; }
        /// <summary>
        /// Get and Set the count
        /// </summary>
        public Nullable<long> count { get; set; }

    }
}
