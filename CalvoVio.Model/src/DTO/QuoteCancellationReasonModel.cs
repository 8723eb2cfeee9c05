using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details Provide the Quote Cancellation Reason fields
    /// </summary>
    public class QuoteCancellationReasonModel
    {
        /// <summary>
        /// Get and Set the QuoteCancellationReasonID
        /// </summary>
        public int QuoteCancellationReasonID { get; set; }
        /// <summary>
        /// Get and Set the CancellationComment
        /// </summary>
        public string CancellationComment { get; set; }
        /// <summary>
        /// Get and Set the QuoteID
        /// </summary>
        public int QuoteID { get; set; }
        /// <summary>
        /// Get and Set the QualityQuote
        /// </summary>
        public int QualityQuote { get; set; }
        /// <summary>
        /// Get and Set the CancellationReasonID
        /// </summary>
        public int? CancellationReasonID { get; set; }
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
        /// Get and Set the CancellationReasonName
        /// </summary>
        public string CancellationReasonName { get; set; }
        /// <summary>
        /// Get and Set the QuoteInteractionID
        /// </summary>
        public int QuoteInteractionID { get; set; }
        /// <summary>
        /// Get and Set the Status
        /// </summary>
        public int? Status { get; set; }
        /// <summary>
        /// Get and Set the ReminderDate
        /// </summary>
        public DateTime? ReminderDate { get; set; }
    }
}
