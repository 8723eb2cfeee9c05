/*
 * Display record for one quote interaction, keyed by QuoteInteractionID and tied to its quote by
 * QuoteID. Its members match ShowLeadInteraction's apart from the quote-named IDs and email
 * fields, so a field added to one of these classes will not appear in the others unless it is
 * added there too.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class ShowQuoteInteraction
    {
        [Key]
        public int QuoteInteractionID { get; set; }

        public int QuoteID { get; set; }

        public string SubjectText { get; set; }

        public string Remarks { get; set; }

        public string LastStatus { get; set; }

        /// <summary>
        /// Status is int? and may be null even when StatusName or LastStatus holds text.
        /// </summary>
        public int? Status { get; set; }

        public string StatusName { get; set; }

        public bool? IsFlowmailer { get; set; }

        public DateTime? ReminderDate { get; set; }

        public string FlowmailerMessageID { get; set; }

        public int? CreatedUser { get; set; }

        public int? UpdatedUser { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public string DisplayName { get; set; }

        public string QuoteToEmail { get; set; }

        public string QuoteCCEmail { get; set; }

        public string QuoteBCCEmail { get; set; }

        public string QuoteFromEmail { get; set; }

        public string CancellationReasonName { get; set; }

        public string FileAttachmentName { get; set; }

        public int? InteractionTypeID { get; set; }

        public string Icon { get; set; }

        public string UniqueID { get; set; }

        public string FileAttachmentID { get; set; }

        public string InteractionAction { get; set; }

        /// <summary>
        /// UserProfilePath and UNCUserProfilePath are two separate strings for the profile
        /// location; this class does not derive one from the other.
        /// </summary>
        public string UserProfilePath { get; set; }

        public string UNCUserProfilePath { get; set; }

        public string strTime { get; set; }

        public string strDate { get; set; }

    }
}
