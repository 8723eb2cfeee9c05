/*
 * Carries the same ID and URL fields as LeadSource, plus action, channel and origin description
 * strings, so one object holds a source together with its readable labels.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class LeadSourceWithOtherData : BaseModel<int?>
    {
        [Key]
        public int LeadSourceID {get; set;}
        public int? LeadSourceActionID {get; set;}
        public int LeadSourceChannelID {get; set;}
        public int LeadSourceOriginID {get; set;}
        public string SourceURL {get; set;}
        /// <summary>
        /// The description strings are plain fields; nothing here keeps them in step with the IDs.
        /// </summary>
        public string ActionDescription {get; set;}
        public string ChannelDescription {get; set;}	
        public string OriginDescription {get; set;}
        public int? LeadFlowID {get; set;}
        public int? LeadSourceProductID { get; set; }
    }
}
