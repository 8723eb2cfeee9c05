/*
 * Holds one incoming lead before import. It carries the message envelope twice, once as original
 * (OriginalFrom, OriginalTo, OriginalSubject) and once as current (From, To, Subject). It also
 * holds the contact fields, the HTML and text bodies and the raw ImportXML. LeadImportID is
 * decimal?, the same type as LeadModel.LeadImportID, which lets an imported row be linked to the
 * lead built from it.
 */
using System;

// ReSharper disable once CheckNamespace

namespace CalvoVio.Model.DTO
{
    public class LeadImportModel
    {
        public decimal? LeadImportID { get; set; }
        public String FormID { get; set; }
        public String RelationID { get; set; }
        public String DataID { get; set; }
        public String DataSource { get; set; }
        /// <summary>
        /// Date and Time are separate strings and are never combined or parsed in this class.
        /// </summary>
        public String Date { get; set; }
        public String Time { get; set; }
        public String OriginalFrom { get; set; }
        public String OriginalTo { get; set; }
        public String OriginalSubject { get; set; }
        public String From { get; set; }
        public String To { get; set; }
        public String Subject { get; set; }
        public String Firstname { get; set; }
        public String Middlename { get; set; }
        public String Lastname { get; set; }
        public String Street { get; set; }
        public String HouseNr { get; set; }
        public String HouseNrExt { get; set; }
        public String PostalCode { get; set; }
        public String City { get; set; }
        public String Phone { get; set; }
        public String Email { get; set; }
        public String Comments { get; set; }
        public String GoogleKeywords { get; set; }
        public String SendForm { get; set; }
        public String Questions { get; set; }
        public String HTMLBody { get; set; }
        public String TextBody { get; set; }
        /// <summary>
        /// Imported is a non-nullable bool, so a new instance starts as false until it is set.
        /// </summary>
        public Boolean Imported { get; set; }
        public String ExternalID { get; set; }
        public String OpportunityID { get; set; }
        public String CampaignID { get; set; }
        public String ImportXML { get; set; }
        /// <summary>
        /// CountryID and LanguageID are strings here but int? on LeadModel, so copying them across
        /// needs a parse that can fail.
        /// </summary>
        public String CountryID { get; set; }
        public String LanguageID { get; set; }
    }
}
