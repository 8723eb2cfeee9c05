/*
 * One interaction entry on a lead, holding subject, remarks, status, reminder, mail addresses, an
 * attachment name and audit fields. LeadID is an int, matching LeadModel.LeadID.
 */
using System;

// ReSharper disable once CheckNamespace
namespace CalvoVio.Model.DTO
{
    public class LeadInteractionModel
    {
        public int LeadInteractionID { get; set; }
        public int LeadID { get; set; }
        public String SubjectText { get; set; }
        public String Remarks { get; set; }
        public String LastStatus { get; set; }
        public String ColorCode { get; set; }
        /// <summary>
        /// Status is a nullable code; StatusName and ColorCode are separate values that are set
        /// independently and are not looked up from it.
        /// </summary>
        public Nullable<int> Status { get; set; }
        public string StatusName { get; set; }
        public Nullable<bool> IsFlowmailer { get; set; }
        public Nullable<System.DateTime> ReminderDate { get; set; }
        public String FlowmailerMessageID { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        /// <summary>
        /// stringReminderDate is not derived from ReminderDate in this class; setting one leaves
        /// the other unchanged.
        /// </summary>
        public String stringReminderDate { get; set; }
        public String DisplayName { get; set; }
        public String LeadToEmail { get; set; }
        public String LeadCCEmail { get; set; }
        public String LeadBCCEmail { get; set; }
        public String LeadFromEmail { get; set; }
        public String CancellationReasonName { get; set; }
        public String FileAttachmentName { get; set; }
    }
}
