/*
 * The same mapping as WorkflowTaskStepDetail, plus the step's label and its nullable step type ID,
 * so one row carries both the order and the step data.
 */
using System.ComponentModel.DataAnnotations;
namespace CalvoVio.DAL.Entity
{
    public class WorkflowTaskStepDetailWithOtherData
    {
        [Key]
        public int WorkflowStepMappingId { get; set; }
        public int WorkflowTaskID { get; set; }
        public int WorkflowTaskStepID { get; set; }
        public int DisplayOrder { get; set; }
        public string Label { get; set; }
        public int? WorkflowTaskStepTypesID { get; set; }
    }
}
