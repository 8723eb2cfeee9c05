using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details Provide the Quote Interaction fields
    /// </summary>
    public class QuoteInteractionModel
    {
        /// <summary>
        /// Get and Set the QuoteInteractionID
        /// </summary>
        public int QuoteInteractionID { get; set; }
        /// <summary>
        /// Get and Set the QuoteID
        /// </summary>
        public int QuoteID { get; set; }
        /// <summary>
        /// Get and Set the Remarks
        /// </summary>
        public string Remarks { get; set; }
        /// <summary>
        /// Get and Set the LastStatus
        /// </summary>
        public string LastStatus { get; set; }
        /// <summary>
        /// Get and Set the ColorCode
        /// </summary>
        public string ColorCode { get; set; }
        /// <summary>
        /// Get and Set the IsFlowmailer
        /// </summary>
        public bool? IsFlowmailer { get; set; }
        /// <summary>
        /// Get and Set the Status
        /// </summary>
        public int? Status { get; set; }
        /// <summary>
        /// Get and Set the SubjectText
        /// </summary>
        public string SubjectText { get; set; }
        /// <summary>
        /// Get and Set the ReminderDate
        /// </summary>
        public DateTime? ReminderDate { get; set; }
        /// <summary>
        /// Get and Set the FlowmailerMessageID
        /// </summary>
        public string FlowmailerMessageID { get; set; }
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
        /// Get and Set the StatusName
        /// </summary>
        public string StatusName { get; set; }
        /// <summary>
        /// Get and Set the stringReminderDate
        /// </summary>
        public string stringReminderDate { get; set; }
        /// <summary>
        /// Get and Set the DisplayName
        /// </summary>
        public string DisplayName { get; set; }
        /// <summary>
        /// Get and Set the QuoteToEmail
        /// </summary>
        public string QuoteToEmail { get; set; }
        /// <summary>
        /// Get and Set the QuoteCCEmail
        /// </summary>
        public string QuoteCCEmail { get; set; }
        /// <summary>
        /// Get and Set the QuoteBCCEmail
        /// </summary>
        public string QuoteBCCEmail { get; set; }
        /// <summary>
        /// Get and Set the QuoteFromEmail
        /// </summary>
        public string QuoteFromEmail { get; set; }
        /// <summary>
        /// Get and Set the CancellationReasonName
        /// </summary>
        public string CancellationReasonName { get; set; }
        /// <summary>
        /// Get and Set the FileAttachmentName
        /// </summary>
        public string FileAttachmentName { get; set; }
    }
}
