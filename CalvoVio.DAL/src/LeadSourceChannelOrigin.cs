/*
 * Link row joining a lead source channel to a lead source origin; both IDs are required.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class LeadSourceChannelOrigin
    {
        [Key]
        public int LeadSourceChannelOriginID {get; set;}
        public int LeadSourceChannelID {get; set;}
        public int LeadSourceOriginID {get; set;}
    }
}
