using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details Provide the Quote Version Report Setting fields
    /// </summary>
    public class QuoteVersionReportSettingModel
    {
        /// <summary>
        /// Get and Set the QuoteVersionReportId
        /// </summary>
        public int QuoteVersionReportId { get; set; }
        /// <summary>
        /// Get and Set the QuoteCategoryID
        /// </summary>
        public int QuoteCategoryID { get; set; }
        /// <summary>
        /// Get and Set the CategoryName
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// Get and Set the QuoteKindID
        /// </summary>
        public int QuoteKindID { get; set; }
        /// <summary>
        /// Get and Set the QuoteKindName
        /// </summary>
        public string QuoteKindName { get; set; }
        /// <summary>
        /// Get and Set the ReportIDs
        /// </summary>
        public string ReportIDs { get; set; }
        /// <summary>
        /// Get and Set the UpdatedUser
        /// </summary>
        public int? UpdatedUser { get; set; }
        /// <summary>
        /// Get and Set the CreatedUser
        /// </summary>
        public int? CreatedUser { get; set; }
        /// <summary>
        /// Get and Set the CreatedAt
        /// </summary>
        public DateTime? CreatedAt { get; set; }
        /// <summary>
        /// Get and Set the UpdatedAt
        /// </summary>
        public DateTime? UpdatedAt { get; set; }
    }
}
