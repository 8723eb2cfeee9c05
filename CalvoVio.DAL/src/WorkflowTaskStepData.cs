/*
 * Carries the same columns as WorkflowTaskStep, without IsDeleted, and adds the nullable
 * destination ID of the step type. Its key has the same name as the step's WorkflowTaskStepID.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class WorkflowTaskStepData : BaseModel<int?>
    {
        [Key]
        public int WorkflowTaskStepID { get; set; }
        public int WorkflowTaskStepTypeID { get; set; }
        public string Label { get; set; }
        public string DynamicFields { get; set; }
        public int SourceType { get; set; }
        public string XmlColumnName { get; set; }
        public string SpecificationData { get; set; }
        public int? WorkflowTaskStepTypesDestinationID { get; set; }
    }
}
