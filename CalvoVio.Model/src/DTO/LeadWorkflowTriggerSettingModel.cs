/*
 * Binds a workflow trigger to lead conditions; every condition and flag is nullable, so any of
 * them may be left unset.
 */
namespace CalvoVio.Model.DTO
{
    public class LeadWorkflowTriggerSettingModel
    {
        public int LeadWorkflowTriggerID { get; set; }
        public int WorkflowTriggerID { get; set; }
        public int? LeadSourceChannelID { get; set; }
        public int? LeadSourceOriginID { get; set; }
        public int? LeadSourceActionID { get; set; }
        public int? LeadStatus { get; set; }
        public int?  LeadFlowID { get; set; }
        public int? WorkflowTaskID { get; set; }
        public bool? IsActive { get; set; }
        /// <summary>
        /// IsInsert and IsUpdate are three-state: true, false or null.
        /// </summary>
        public bool? IsInsert { get; set; }
        public bool? IsUpdate { get; set; }
    }
}
