/*
 * Configures how each Relation field is handled through flag properties. Most fields have an
 * Active, an Advanced and a Required flag named after the field, and seven sections have an
 * Available and an Expanded flag. All flags are Nullable<bool>, so a test such as IsPhoneRequired
 * == true treats null as false, while a test of != false treats null as true. A few nullable int
 * relation type IDs and the KeyValue and KeyField pair sit among the flags. Code that finds flags
 * by building names must follow the exact spellings, which do not always match Relation.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    using System.ComponentModel.DataAnnotations;

    public class RelationSetting : BaseModel<Nullable<int>>
    {
        [Key]
        public int RelationSettingID { get; set; }
        /// <summary>
        /// KeyValue is a plain int that reads 0 until set; it is not marked [Key], which stays on
        /// RelationSettingID.
        /// </summary>
        public int KeyValue { get; set; }
        /// <summary>
        /// From here down, the Active and Advanced flags come in pairs for each field, and the
        /// Required flags for those same fields are grouped further down.
        /// </summary>
        public Nullable<bool> IsRelationNameActive { get; set; }
        public Nullable<bool> IsRelationNameAdvanced { get; set; }
        public Nullable<bool> IsSearchCodeActive { get; set; }
        public Nullable<bool> IsSearchCodeAdvanced { get; set; }
        public Nullable<bool> IsRelationTypeActive { get; set; }
        public Nullable<bool> IsRelationTypeAdvanced { get; set; }
        public Nullable<bool> IsUserActive { get; set; }
        public Nullable<bool> IsUserAdvanced { get; set; }
        public Nullable<bool> IsExternalReferenceActive { get; set; }
        public Nullable<bool> IsExternalReferenceAdvanced { get; set; }
        public Nullable<bool> IsFirstNameActive { get; set; }
        public Nullable<bool> IsFirstNameAdvanced { get; set; }
        public Nullable<bool> IsMiddleNameActive { get; set; }
        public Nullable<bool> IsMiddleNameAdvanced { get; set; }
        public Nullable<bool> IsLastNameActive { get; set; }
        public Nullable<bool> IsLastNameAdvanced { get; set; }
        public Nullable<bool> IsEmailAddressActive { get; set; }
        public Nullable<bool> IsEmailAddressAdvanced { get; set; }
        public Nullable<bool> IsEmailAddressAlternativeActive { get; set; }
        public Nullable<bool> IsEmailAddressAlternativeAdvanced { get; set; }
        public Nullable<bool> IsPhoneActive { get; set; }
        public Nullable<bool> IsPhoneAdvanced { get; set; }
        public Nullable<bool> IsPhoneAlternativeActive { get; set; }
        public Nullable<bool> IsPhoneAlternativeAdvanced { get; set; }
        public Nullable<bool> IsPhoneMobileActive { get; set; }
        public Nullable<bool> IsPhoneMobileAdvanced { get; set; }
        public Nullable<bool> IsDateOfBirthActive { get; set; }
        public Nullable<bool> IsDateOfBirthAdvanced { get; set; }
        /// <summary>
        /// Relation has no property named Sex; the nearest property it holds is GenderID.
        /// </summary>
        public Nullable<bool> IsSexActive { get; set; }
        public Nullable<bool> IsSexAdvanced { get; set; }
        public Nullable<bool> IsAddressActive { get; set; }
        public Nullable<bool> IsAddressAdvanced { get; set; }
        public Nullable<bool> IsStreetActive { get; set; }
        public Nullable<bool> IsStreetAdvanced { get; set; }
        public Nullable<bool> IsHouseNrActive { get; set; }
        public Nullable<bool> IsHouseNrAdvanced { get; set; }
        public Nullable<bool> IsHouseNrExtActive { get; set; }
        public Nullable<bool> IsHouseNrExtAdvanced { get; set; }
        /// <summary>
        /// Relation holds Zipcode rather than a PostalCode property, while PostalPostalCode further
        /// down does match a Relation property by name.
        /// </summary>
        public Nullable<bool> IsPostalCodeActive { get; set; }
        public Nullable<bool> IsPostalCodeAdvanced { get; set; }
        public Nullable<bool> IsCountryActive { get; set; }
        public Nullable<bool> IsCountryAdvanced { get; set; }
        /// <summary>
        /// PostalAddressDiff has Active and Advanced flags but no Required flag, and the same holds
        /// for DirectDebit, DirectDebitAscriptionDiff and Comments.
        /// </summary>
        public Nullable<bool> IsPostalAddressDiffActive { get; set; }
        public Nullable<bool> IsPostalAddressDiffAdvanced { get; set; }
        public Nullable<bool> IsPostalAddressActive { get; set; }
        public Nullable<bool> IsPostalAddressAdvanced { get; set; }
        public Nullable<bool> IsPostalStreetActive { get; set; }
        public Nullable<bool> IsPostalStreetAdvanced { get; set; }
        public Nullable<bool> IsPostalHouseNrActive { get; set; }
        public Nullable<bool> IsPostalHouseNrAdvanced { get; set; }
        public Nullable<bool> IsPostalHouseNrExtActive { get; set; }
        public Nullable<bool> IsPostalHouseNrExtAdvanced { get; set; }
        public Nullable<bool> IsPostalPostalCodeActive { get; set; }
        public Nullable<bool> IsPostalPostalCodeAdvanced { get; set; }
        public Nullable<bool> IsPostalCountryActive { get; set; }
        public Nullable<bool> IsPostalCountryAdvanced { get; set; }
        public Nullable<bool> IsIBANActive { get; set; }
        public Nullable<bool> IsIBANAdvanced { get; set; }
        public Nullable<bool> IsDirectDebitActive { get; set; }
        public Nullable<bool> IsDirectDebitAdvanced { get; set; }
        public Nullable<bool> IsDirectDebitAscriptionDiffActive { get; set; }
        public Nullable<bool> IsDirectDebitAscriptionDiffAdvanced { get; set; }
        public Nullable<bool> IsDirectDebitAscriptionActive { get; set; }
        public Nullable<bool> IsDirectDebitAscriptionAdvanced { get; set; }
        public Nullable<bool> IsDirectDebitAddressActive { get; set; }
        public Nullable<bool> IsDirectDebitAddressAdvanced { get; set; }
        public Nullable<bool> IsDirectDebitPostalCodeActive { get; set; }
        public Nullable<bool> IsDirectDebitPostalCodeAdvanced { get; set; }
        public Nullable<bool> IsCommentsActive { get; set; }
        public Nullable<bool> IsCommentsAdvanced { get; set; }
        /// <summary>
        /// The seven sections SystemInfo, Personal, Address, Financial, Comments, Specifications
        /// and RelationGroups each get an Available and an Expanded flag, so Comments has both the
        /// field flags above and these section flags.
        /// </summary>
        public Nullable<bool> IsSystemInfoAvailable { get; set; }
        public Nullable<bool> IsSystemInfoExpanded { get; set; }
        public Nullable<bool> IsPersonalAvailable { get; set; }
        public Nullable<bool> IsPersonalExpanded { get; set; }
        public Nullable<bool> IsAddressAvailable { get; set; }
        public Nullable<bool> IsAddressExpanded { get; set; }
        public Nullable<bool> IsFinancialAvailable { get; set; }
        public Nullable<bool> IsFinancialExpanded { get; set; }
        public Nullable<bool> IsCommentsAvailable { get; set; }
        public Nullable<bool> IsCommentsExpanded { get; set; }
        public Nullable<bool> IsSpecificationsAvailable { get; set; }
        public Nullable<bool> IsSpecificationsExpanded { get; set; }
        public Nullable<bool> IsRelationGroupsAvailable { get; set; }
        public Nullable<bool> IsRelationGroupsExpanded { get; set; }
        /// <summary>
        /// These are the Required flags for the fields above, in the same order; from
        /// IsPostalCityActive on, each field instead keeps its Active, Advanced and Required flags
        /// together.
        /// </summary>
        public Nullable<bool> IsRelationNameRequired { get; set; }
        public Nullable<bool> IsSearchCodeRequired { get; set; }
        public Nullable<bool> IsRelationTypeRequired { get; set; }
        public Nullable<bool> IsUserRequired { get; set; }
        public Nullable<bool> IsExternalReferenceRequired { get; set; }
        public Nullable<bool> IsFirstNameRequired { get; set; }
        public Nullable<bool> IsMiddleNameRequired { get; set; }
        public Nullable<bool> IsLastNameRequired { get; set; }
        public Nullable<bool> IsEmailAddressRequired { get; set; }
        public Nullable<bool> IsEmailAddressAlternativeRequired { get; set; }
        public Nullable<bool> IsPhoneRequired { get; set; }
        public Nullable<bool> IsPhoneAlternativeRequired { get; set; }
        public Nullable<bool> IsPhoneMobileRequired { get; set; }
        public Nullable<bool> IsDateOfBirthRequired { get; set; }
        public Nullable<bool> IsSexRequired { get; set; }
        public Nullable<bool> IsAddressRequired { get; set; }
        public Nullable<bool> IsStreetRequired { get; set; }
        public Nullable<bool> IsHouseNrRequired { get; set; }
        public Nullable<bool> IsHouseNrExtRequired { get; set; }
        public Nullable<bool> IsPostalCodeRequired { get; set; }
        public Nullable<bool> IsCountryRequired { get; set; }
        public Nullable<bool> IsPostalAddressRequired { get; set; }
        public Nullable<bool> IsPostalStreetRequired { get; set; }
        public Nullable<bool> IsPostalHouseNrRequired { get; set; }
        public Nullable<bool> IsPostalHouseNrExtRequired { get; set; }
        public Nullable<bool> IsPostalPostalCodeRequired { get; set; }
        public Nullable<bool> IsPostalCountryRequired { get; set; }
        /// <summary>
        /// For example, with IsIBANActive true and IsIBANRequired null, a check of IsIBANRequired
        /// == true reports IBAN as not required.
        /// </summary>
        public Nullable<bool> IsIBANRequired { get; set; }
        public Nullable<bool> IsDirectDebitAscriptionRequired { get; set; }
        public Nullable<bool> IsDirectDebitAddressRequired { get; set; }
        public Nullable<bool> IsDirectDebitPostalCodeRequired { get; set; }
        /// <summary>
        /// PostalCity and City use the suffix Advance rather than Advanced, so lookups that build
        /// flag names by pattern must handle these two separately.
        /// </summary>
        public Nullable<bool> IsPostalCityActive { get; set; }
        public Nullable<bool> IsPostalCityAdvance { get; set; }
        public Nullable<bool> IsPostalCityRequired { get; set; }
        public Nullable<bool> IsCityActive { get; set; }
        public Nullable<bool> IsCityAdvance { get; set; }
        public Nullable<bool> IsCityRequired { get; set; }
        /// <summary>
        /// IsRelationActive and IsRelationAdvanced have no Required flag alongside them.
        /// </summary>
        public Nullable<bool> IsRelationActive { get; set; }
        public Nullable<bool> IsRelationAdvanced { get; set; }
        /// <summary>
        /// ExternalRelationTypeID, like OriginRelationTypeID and EmployeeRelationTypeID below, is a
        /// nullable int with no navigation property, so any lookup against RelationType has to be
        /// done by ID.
        /// </summary>
        public Nullable<int> ExternalRelationTypeID { get; set; }
        public Nullable<bool> IsDirectDebitCityActive { get; set; }
        public Nullable<bool> IsDirectDebitCityAdvanced { get; set; }
        public Nullable<bool> IsDirectDebitCityRequired { get; set; }
        public Nullable<bool> IsDirectDebitEmailAddressActive { get; set; }
        public Nullable<bool> IsDirectDebitEmailAddressAdvanced { get; set; }
        public Nullable<bool> IsDirectDebitEmailAddressRequired { get; set; }
        public Nullable<bool> IsDirectDebitPhoneActive { get; set; }
        public Nullable<bool> IsDirectDebitPhoneAdvanced { get; set; }
        public Nullable<bool> IsDirectDebitPhoneRequired { get; set; }
        public Nullable<bool> IsLanguageActive { get; set; }
        public Nullable<bool> IsLanguageAdvanced { get; set; }
        public Nullable<bool> IsLanguageRequired { get; set; }
        public Nullable<int> OriginRelationTypeID { get; set; }
        public Nullable<int> EmployeeRelationTypeID { get; set; }
        /// <summary>
        /// IsCheckIBAN is a single flag with no Active, Advanced or Required siblings.
        /// </summary>
        public Nullable<bool> IsCheckIBAN { get; set; }
        /// <summary>
        /// KeyField is a string, and like KeyValue it is not marked [Key].
        /// </summary>
        public string KeyField { get; set; }
        /// <summary>
        /// NameSign and SignRemark have Active and Required flags but no Advanced flag, and
        /// Relation has no property with either name.
        /// </summary>
        public Nullable<bool> IsNameSignActive { get; set; }
        public Nullable<bool> IsNameSignRequired { get; set; }
        public Nullable<bool> IsSignRemarkActive { get; set; }
        public Nullable<bool> IsSignRemarkRequired { get; set; }
    }
}
