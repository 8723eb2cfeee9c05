/*
 * A lead source entry: a SourceURL tied to a channel, an origin and an optional action, each with
 * its id and its description. Channel and origin ids are non-nullable ints, which read 0 when
 * unset, while LeadSourceActionID is nullable.
 */
namespace CalvoVio.Model.DTO
{
    using System;

    public class LeadSourceModel
    {
        public int LeadSourceID { get; set; }

        public string SourceURL { get; set; }

        public int LeadSourceChannelID { get; set; }
        public string ChannelDescription { get; set; }

        public int LeadSourceOriginID { get; set; }
        public string OriginDescription { get; set; }

        public int? LeadSourceActionID { get; set; }
        public string ActionDescription { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public int? UpdatedUser { get; set; }

        public int? CreatedUser { get; set; }

        /// <summary>
        /// SelectLeadSourceOriginID and stringWebformIDs are strings held alongside the typed ids;
        /// this class does not parse or check them.
        /// </summary>
        public string SelectLeadSourceOriginID { get; set; }
        public string stringWebformIDs { get; set; }
        public int? LeadFlowID { get; set; }
    }
}
