/*
 * Display record for one policy interaction, keyed by PolicyInteractionID and linked to its policy
 * by PolicyID. It has the same members as ShowLeadInteraction and ShowQuoteInteraction, except
 * that the two ID fields and the four email fields are named for policies.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class ShowPolicyInteraction
    {
        [Key]
        public int PolicyInteractionID { get; set; }

        public int PolicyID { get; set; }

        public string SubjectText { get; set; }

        public string Remarks { get; set; }

        public string LastStatus { get; set; }

        public int? Status { get; set; }

        public string StatusName { get; set; }

        public bool? IsFlowmailer { get; set; }

        /// <summary>
        /// ReminderDate is DateTime?, so null means no reminder date is stored.
        /// </summary>
        public DateTime? ReminderDate { get; set; }

        public string FlowmailerMessageID { get; set; }

        public int? CreatedUser { get; set; }

        public int? UpdatedUser { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// Each of the four email fields is a single string, so several addresses must be packed
        /// into one text value.
        /// </summary>
        public string PolicyToEmail { get; set; }

        public string PolicyCCEmail { get; set; }

        public string PolicyBCCEmail { get; set; }

        public string PolicyFromEmail { get; set; }

        public string CancellationReasonName { get; set; }

        public string FileAttachmentName { get; set; }

        public int? InteractionTypeID { get; set; }

        public string Icon { get; set; }

        public string UniqueID { get; set; }

        public string FileAttachmentID { get; set; }

        public string InteractionAction { get; set; }

        public string UserProfilePath { get; set; }

        public string UNCUserProfilePath { get; set; }

        public string strTime { get; set; }

        public string strDate { get; set; }

    }
}
