/*
 * Describes a lead source by URL, with required channel and origin IDs and optional action, flow
 * and product IDs.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class LeadSource : BaseModel<int?>
    {
        [Key]
        public int LeadSourceID {get; set;}
        public string SourceURL {get; set;}
        public int LeadSourceChannelID {get; set;}
        public int LeadSourceOriginID {get; set;}
        public int? LeadSourceActionID {get; set;}
        public int? LeadFlowID {get; set;}
        public int? LeadSourceProductID { get; set; }
    }
}
