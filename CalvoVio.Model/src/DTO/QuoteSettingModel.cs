using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details Provide the Quote Setting fields
    /// </summary>
    public class QuoteSettingModel
    {
        /// <summary>
        /// Get and Set the QuoteSettingID
        /// </summary>
        public int QuoteSettingID { get; set; }
        /// <summary>
        /// Get and Set the UNCExportReportPath
        /// </summary>
        public string UNCExportReportPath { get; set; }
        /// <summary>
        /// Get and Set the UNCExportReportVersionPath
        /// </summary>
        public string UNCExportReportVersionPath { get; set; }
        /// <summary>
        /// Get and Set the PriceCalculationQuery
        /// </summary>
        public string PriceCalculationQuery { get; set; }
        /// <summary>
        /// Get and Set the QualityQuoteMax
        /// </summary>
        public int? QualityQuoteMax { get; set; }
        /// <summary>
        /// Get and Set the QualityQuoteMin
        /// </summary>
        public int? QualityQuoteMin { get; set; }
        /// <summary>
        /// Get and Set the CreatedAt
        /// </summary>
        public DateTime? CreatedAt { get; set; }
        /// <summary>
        /// Get and Set the UpdatedAt
        /// </summary>
        public DateTime? UpdatedAt { get; set; }
        /// <summary>
        /// Get and Set the UpdatedUser
        /// </summary>
        public int? UpdatedUser { get; set; }
        /// <summary>
        /// Get and Set the CreatedUser
        /// </summary>
        public int? CreatedUser { get; set; }
        /// <summary>
        /// Get and Set the AppointmentReport
        /// </summary>
        public int? AppointmentReport { get; set; }
        /// <summary>
        /// Get and Set the AppointmentQueryData
        /// </summary>
        public string AppointmentQueryData { get; set; }
        /// <summary>
        /// Get and Set the SignatureUNCPath
        /// </summary>
        public string SignatureUNCPath { get; set; }
        /// <summary>
        /// Get and Set the UNCQuoteAttachmentPath
        /// </summary>
        public string UNCQuoteAttachmentPath { get; set; }
        /// <summary>
        /// Get and Set the EnableDigitalSignature
        /// </summary>
        public bool? EnableDigitalSignature { get; set; }
        /// <summary>
        /// Get and Set the EnableTabConfiguration
        /// </summary>
        public bool? EnableTabConfiguration { get; set; }
        /// <summary>
        /// Get and Set the AdditionItemQuery
        /// </summary>
        public string AdditionItemQuery { get; set; }
        /// <summary>
        /// Get and Set the DeductionItemQuery
        /// </summary>
        public string DeductionItemQuery { get; set; }
        /// <summary>
        /// Get and Set the IsExternalRelation
        /// </summary>
        public bool? IsExternalRelation { get; set; }
        /// <summary>
        /// Get and Set the EnableExternalRelation
        /// </summary>
        public bool? EnableExternalRelation { get; set; }
        /// <summary>
        /// Get and Set the IsShowTotalPrice
        /// </summary>
        public Nullable<bool> IsShowTotalPrice { get; set; }
        /// <summary>
        /// Get and Set the PriceMappingQuery
        /// </summary>
        public string PriceMappingQuery { get; set; }

        /// <summary>
        /// Get and Set the IsShowTotalPriceInTop
        /// </summary>
        public bool? IsShowTotalPriceInTop { get; set; }
        /// <summary>
        /// Get and Set the IsShowPolicy
        /// </summary>
        public bool? IsShowPolicy { get; set; }
        /// <summary>
        /// Get and Set the SecurityTokenIsActive
        /// </summary>
        public bool? SecurityTokenIsActive { get; set; }
        /// <summary>
        /// Get and Set the SecurityTokenValidTill
        /// </summary>
        public int? SecurityTokenValidTill { get; set; }
        /// <summary>
        /// Get and Set the EnableQuoteQuality
        /// </summary>
        public bool? EnableQuoteQuality { get; set; }
        /// <summary>
        /// Get and Set the EnableExternalQuoteQuality
        /// </summary>
        public bool? EnableExternalQuoteQuality { get; set; }
        /// <summary>
        /// Get and Set the UseNewSavingMechanism
        /// </summary>
        public bool? UseNewSavingMechanism { get; set; }
    }
}
