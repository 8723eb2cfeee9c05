/*
 * Holds one imported lead record with nearly every field kept as text: mail headers in original
 * and plain form, name and address parts, contact details, raw HTML and text bodies, and an XML
 * string. Only the decimal key and the Imported flag are typed.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class LeadImport
    {
        [Key]
        public decimal LeadImportID{get;set;}	
        public string FormID{get;set;}
        public string RelationID{get;set;}
        public string DataID{get;set;}
        public string DataSource{get;set;}
        /// <summary>
        /// Date and Time are separate strings, so nothing here parses or checks them; any consumer
        /// must convert them itself.
        /// </summary>
        public string Date{get;set;}
        public string Time{get;set;}
        public string OriginalFrom{get;set;}
        public string OriginalTo{get;set;}
        public string OriginalSubject{get;set;}
        public string From{get;set;}
        public string To{get;set;}
        public string Subject{get;set;}
        public string Firstname{get;set;}
        public string Middlename{get;set;}
        public string Lastname{get;set;}
        public string Street{get;set;}
        public string HouseNr{get;set;}
        public string HouseNrExt{get;set;}
        public string PostalCode{get;set;}
        public string City{get;set;}
        public string Phone{get;set;}
        public string Email{get;set;}
        public string Comments{get;set;}
        public string GoogleKeywords{get;set;}
        public string SendForm{get;set;}
        public string Questions{get;set;}
        public String HTMLBody { get; set; }
        public String TextBody { get; set; }
        /// <summary>
        /// A plain bool, so a new instance starts as false until it is set.
        /// </summary>
        public bool Imported{get;set;}	
        public string ExternalID{get;set;}
        public string OpportunityID{get;set;}
        public string CampaignID{get;set;}
        /// <summary>
        /// ImportXML holds XML as one unparsed string, alongside the fields already split out
        /// above.
        /// </summary>
        public string ImportXML{get;set;}
        public string CountryID { get; set; }
        public string LanguageID { get; set; }
    }
}
