/*
 * Records one interaction on a lead, identified by a required LeadID, with mail addressing fields,
 * subject, remarks, an optional status and reminder date, and attachment references.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class LeadInteraction : BaseModel<int?>
    {
        [Key]
        public int LeadInteractionID {get; set;}
        public int LeadID {get; set;}
        public string SubjectText {get; set;}
        /// <summary>
        /// Nullable, so null, true and false are three distinct states; a check such as
        /// IsFlowmailer == true treats null as false.
        /// </summary>
        public bool? IsFlowmailer {get; set;}
        public string Remarks {get; set;}
        public int? Status {get; set;}
        public DateTime? ReminderDate {get; set;}
        public string FlowmailerMessageID {get; set;}
        public string LeadToEmail { get; set; }
        public string LeadCCEmail { get; set; }
        public string LeadBCCEmail { get; set; }
        public string LeadFromEmail { get; set; }
        public string CancellationReasonName { get; set; }
        public string FileAttachmentName { get; set; }
        public int? InteractionTypeID { get; set; }
        public string UniqueID { get; set; }
        /// <summary>
        /// FileAttachmentID is a string, not an int like the other IDs here.
        /// </summary>
        public string FileAttachmentID { get; set; }
        public string InteractionAction { get; set; }
    }
}
