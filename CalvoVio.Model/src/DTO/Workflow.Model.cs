/*
 * Describes a workflow trigger: its name, security key and trigger type, flags for insert and
 * update, active and deleted flags, and audit fields, along with lead filter arrays and an
 * optional linked task ID.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WorkflowTriggerModel
    {
        public int WorkflowTriggerID { get; set; }

        public string WorkflowTriggerName { get; set; }

        public int SecurityKeyID { get; set; }

        public string SecurityKeyName { get; set; }

        public int WorkflowTriggerTypeId { get; set; }

        public bool IsInsert { get; set; }

        public bool IsUpdate { get; set; }

        public bool IsActive { get; set; }

        public bool IsDeleted { get; set; }

        public int? UpdatedUser { get; set; }

        public int? CreatedUser { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public string WorkflowTriggerTypeName { get; set; }

        /// <summary>
        /// Each lead array stays null until assigned, and a null array is a different value from an
        /// empty one.
        /// </summary>
        public string[] LeadSourceChannel { get; set; }

        public string[] LeadSourceOrigin { get; set; }

        public string[] LeadSourceAction { get; set; }

        public string[] LeadStatus { get; set; }
        public string[] LeadFlow { get; set; }
        /// <summary>
        /// Nullable, so a trigger can exist without a task ID.
        /// </summary>
        public int? WorkflowTaskID { get; set; }

    }
}
