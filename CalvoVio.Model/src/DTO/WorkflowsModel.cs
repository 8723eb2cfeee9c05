/*
 * Describes a workflow with its name, description, active flag, external reference and nullable
 * audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WorkflowsModel
    {
        public int WorkFlowID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        public bool IsActive { get; set; }
        public string ExternalReference { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
    }
}
