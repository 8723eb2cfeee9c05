/*
 * Maps one step into a workflow task, with a label, a DisplayOrder and the step type ID when
 * present.
 */
namespace CalvoVio.Model.DTO
{
    public class WorkflowTaskStepDetailModel
    {
        public int WorkflowStepMappingId { get; set; }
        public int WorkflowTaskID { get; set; }
        public int WorkflowTaskStepID { get; set; }
        public string Label { get; set; }
        public int DisplayOrder { get; set; }
        public int? WorkflowTaskStepTypesID { get; set; }
    }
}
