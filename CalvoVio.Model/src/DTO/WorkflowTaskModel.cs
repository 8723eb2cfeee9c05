/*
 * Describes a task within a workflow, carrying the workflow's name and an optional event type name
 * next to their IDs, a scheduled time and an active flag.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WorkFlowTaskModel
    {
        public int WorkFlowTaskID { get; set; }
        public int WorkFlowID { get; set; }
        public string WorkFlowName { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Non-nullable, so an unset schedule reads as DateTime.MinValue.
        /// </summary>
        public DateTime Schedule { get; set; }
        public bool IsActive { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public int? EventTypeID { get; set; }
        public string EventTypeName { get; set; }
    }
}
