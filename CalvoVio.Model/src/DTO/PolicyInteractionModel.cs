/*
 * Carries one interaction logged on a policy: remarks, status by ID and name, a reminder date,
 * email addresses and subject, a cancellation reason name, an attachment name, an employee and
 * date, and flags for assigning the interaction to quotes.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class PolicyInteractionModel
    {
        public int PolicyInteractionID { get; set; }
        public int PolicyID { get; set; }
        public string Remarks { get; set; }
        public string LastStatus { get; set; }
        public string ColorCode { get; set; }
        public int? Status { get; set; }
        public DateTime? ReminderDate { get; set; }
        public bool? IsFlowmailer { get; set; }
        public string FlowmailerMessageID { get; set; }
        public string SubjectText { get; set; }
        public string PolicyToEmail { get; set; }
        public string PolicyCCEmail { get; set; }
        public string PolicyBCCEmail { get; set; }
        public string PolicyFromEmail { get; set; }
        public string CancellationReasonName { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public string StatusName { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// stringReminderDate and strDate are separate strings, and nothing here keeps them in step
        /// with ReminderDate or Date, so whoever fills one must also fill the other.
        /// </summary>
        public string stringReminderDate { get; set; }
        /// <summary>
        /// AssignToQuote is a plain bool and ApplyToQuotes is nullable; the class does not link the
        /// two.
        /// </summary>
        public bool AssignToQuote { get; set; }
        public int? EmployeeID { get; set; }
        public DateTime? Date { get; set; }
        public string strDate { get; set; }
        public bool? ApplyToQuotes { get; set; }
        public string FileAttachmentName { get; set; }
    }
}
