/*
 * Holds quote configuration as one entity row, with string paths and query texts beside nullable
 * switches and limits. Every bool here is Nullable<bool>, so each switch has a third, null state
 * that readers must map to on or off themselves.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    using System.ComponentModel.DataAnnotations;

    public class QuoteSetting : BaseModel<Nullable<int>>
    {
        [Key]
        public int QuoteSettingID { get; set; }
        public string UNCExportReportPath { get; set; }
        /// <summary>
        /// PriceCalculationQuery, PriceMappingQuery, AdditionItemQuery and DeductionItemQuery keep
        /// their text as plain strings; nothing in this class checks or runs that text.
        /// </summary>
        public string PriceCalculationQuery { get; set; }
        public string UNCExportReportVersionPath { get; set; }
        /// <summary>
        /// The class enforces no order between QualityQuoteMax and QualityQuoteMin, and either one
        /// may be null.
        /// </summary>
        public Nullable<int> QualityQuoteMax { get; set; }
        public Nullable<int> QualityQuoteMin { get; set; }
        public Nullable<int> AppointmentReport { get; set; }
        public string AppointmentQueryData { get; set; }
        public string SignatureUNCPath { get; set; }
        public string UNCQuoteAttachmentPath { get; set; }
        public Nullable<bool> EnableDigitalSignature { get; set; }
        public Nullable<bool> EnableTabConfiguration { get; set; }
        public string AdditionItemQuery { get; set; }
        public string DeductionItemQuery { get; set; }
        public Nullable<bool> IsExternalRelation { get; set; }
        public Nullable<bool> EnableExternalRelation { get; set; }
        public Nullable<bool> IsShowTotalPrice { get; set; }
        public string PriceMappingQuery { get; set; }
        public Nullable<bool> IsShowTotalPriceInTop { get; set; }
        public Nullable<bool> IsShowPolicy { get; set; }
        public Nullable<bool> SecurityTokenIsActive { get; set; }
        /// <summary>
        /// SecurityTokenValidTill is an int rather than a DateTime, so its unit is set by whatever
        /// code reads it.
        /// </summary>
        public Nullable<int> SecurityTokenValidTill { get; set; }
        public Nullable<bool> EnableQuoteQuality { get; set; }
        public Nullable<bool> EnableExternalQuoteQuality { get; set; }
        public Nullable<bool> UseNewSavingMechanism { get; set; }
        public Nullable<bool> ValidateExternalRelation { get; set; }
    }
}
