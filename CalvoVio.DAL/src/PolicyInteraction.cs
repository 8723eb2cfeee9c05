/*
 * Records one interaction on a policy, identified by a required PolicyID, with mail addressing
 * fields, subject, remarks, an optional status and reminder date, and attachment references; the
 * field set matches LeadInteraction's, with Policy in place of Lead.
 */
using System;

using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class PolicyInteraction : BaseModel<int?>
    {
        [Key]
        public int PolicyInteractionID {get; set;}
        public int PolicyID {get; set;}
        public string Remarks {get; set;}
        /// <summary>
        /// Nullable, so null is kept apart from false; a check such as IsFlowmailer == true treats
        /// null as false.
        /// </summary>
        public bool? IsFlowmailer {get; set;}
        public int? Status {get; set;}
        public DateTime? ReminderDate {get; set;}
        public string FlowmailerMessageID {get; set;}
        public string SubjectText {get; set;}
        public string PolicyToEmail {get; set;}
        public string PolicyCCEmail {get; set;}
        public string PolicyBCCEmail {get; set;}
        public string PolicyFromEmail {get; set;}
        public string CancellationReasonName {get; set;}
        public string FileAttachmentName {get; set;}
        public int? InteractionTypeID {get; set;}
        public string UniqueID {get; set;}
        public string FileAttachmentID {get; set;}
        public string InteractionAction {get; set;}
    }
}
