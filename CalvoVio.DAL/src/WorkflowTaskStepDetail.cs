/*
 * Places one step in a task at the position given by DisplayOrder, under its own mapping key.
 */
using System.ComponentModel.DataAnnotations;
namespace CalvoVio.DAL.Entity
{
    public class WorkflowTaskStepDetail
    {
        [Key]
        public int WorkflowStepMappingId { get; set; }
        public int WorkflowTaskID { get; set; }
        public int WorkflowTaskStepID { get; set; }
        public int DisplayOrder { get; set; }
    }
}
