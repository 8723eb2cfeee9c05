/*
 * Ties a required WorkflowTriggerID to optional lead channel, origin, action, status, flow and
 * task values, plus nullable flags for active, insert and update and for each field-changed state.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class LeadWorkflowTriggerSetting
    {
        [Key]
        public int LeadWorkflowTriggerID {get; set;}
        public int WorkflowTriggerID {get; set;}
        public int? LeadSourceChannelID {get; set;}
        public int? LeadSourceOriginID {get; set;}
        public int? LeadSourceActionID {get; set;}
        public int? LeadStatus {get; set;}
        public int? LeadFlowID {get; set;}
        public int? WorkflowTaskID {get; set;}
        public bool? IsActive {get; set;}
        public bool? IsInsert {get; set;}
        public bool? IsUpdate {get; set;}
        /// <summary>
        /// Each of these Updated flags is bool?, so null, false and true are kept apart.
        /// </summary>
        public bool? LeadFlowUpdated {get; set;}
        public bool? LeadStatusUpdated {get; set;}
        public bool? LeadSourceActionUpdated {get; set;}
        public bool? LeadSourceChannelUpdated {get; set;}
        public bool? LeadSourceOriginUpdated {get; set;}
    }
}
