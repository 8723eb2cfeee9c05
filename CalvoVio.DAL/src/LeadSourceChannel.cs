/*
 * Lookup row for a lead source channel, with a description, an active flag, and nullable deleted
 * and manual-selection flags.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class LeadSourceChannel : BaseModel<int?>
    {
        [Key]
        public int LeadSourceChannelID {get; set;}
        public bool IsActive {get; set;}
        public string ChannelDescription {get; set;}
        public bool? IsDeleted {get; set;}
        public bool? IsAllowManualSelection { get; set; }
    }
}
