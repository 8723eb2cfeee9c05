/*
 * A lookup row for a lead source channel, with description, IsActive, a nullable IsDeleted flag
 * and audit fields.
 */
namespace CalvoVio.Model.DTO
{
    using System;

    public class LeadSourceChannelModel
    {
        public int LeadSourceChannelID { get; set; }

        public bool IsActive { get; set; }

        public string ChannelDescription { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public int? UpdatedUser { get; set; }

        public int? CreatedUser { get; set; }

        public bool? IsDeleted { get; set; }

        /// <summary>
        /// LeadSourceOriginID is a string here but an int in LeadSourceChannelOriginModel; like
        /// CancellationReasonIds, how it holds more than one id is not fixed by this class.
        /// </summary>
        public string LeadSourceOriginID { get; set; }
        public bool? IsAllowManualSelection { get; set; }
        public string CancellationReasonIds { get; set; }
    }
}
