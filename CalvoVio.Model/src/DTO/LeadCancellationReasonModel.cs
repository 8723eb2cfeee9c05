/*
 * Plain data holder for a lead's cancellation: the reason id and name, a comment, status, reminder
 * date and interaction id. QualityLead and LeadInteractionID are plain ints, so unset they read 0.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class LeadCancellationReasonModel
    {
        public int LeadCancellationReasonID { get; set; }
        public string CancellationComment { get; set; }
        public int? LeadID { get; set; }
        public int QualityLead { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CancellationReasonID { get; set; }
        public string CancellationReasonName { get; set; }
        public int LeadInteractionID { get; set; }
        public int? Status { get; set; }
        public DateTime? ReminderDate { get; set; }
    }
}
