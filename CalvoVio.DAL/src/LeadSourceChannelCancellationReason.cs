/*
 * Link row joining one lead source channel to one cancellation reason by their IDs, both required.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class LeadSourceChannelCancellationReason
    {
        [Key]
        public int LeadSourceChannelCancellationReasonID { get; set; }
        public int LeadSourceChannelID { get; set; }
        public int CancellationReasonID { get; set; }
    }
}
