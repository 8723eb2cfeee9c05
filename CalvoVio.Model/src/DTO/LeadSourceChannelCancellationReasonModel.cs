/*
 * Links a cancellation reason, by ID and by name, to a lead source channel.
 */
namespace CalvoVio.Model.DTO
{
    public class LeadSourceChannelCancellationReasonModel
    {
        public int LeadSourceChannelCancellationReasonID { get; set; }
        public int LeadSourceChannelID { get; set; }
        public int CancellationReasonID { get; set; }
        public string CancellationReasonName { get; set; }
    }
}
