/*
 * Records why a policy was cancelled: the reason by ID and name, a free-text comment, the related
 * policy interaction, a status, a reminder date, and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class PolicyCancellationReasonModel
    {
        public int PolicyCancellationReasonID { get; set; }
        public string CancellationComment { get; set; }
        public int PolicyID { get; set; }
        /// <summary>
        /// QualityPolicy is a plain int, not a flag, and the class sets no range for it.
        /// </summary>
        public int QualityPolicy { get; set; }
        public int CancellationReasonID { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public string CancellationReasonName { get; set; }
        public int PolicyInteractionID { get; set; }
        public int? Status { get; set; }
        public DateTime? ReminderDate { get; set; }
    }
}
