/*
 * Defines one extra input that a step type asks for: label, description, required and multiple
 * flags, a type number, a Regexp with its validation message, and options text.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class WorkflowTaskStepCustomField : BaseModel<int?>
    {
        [Key]
        public int WorkflowTaskStepCustomFieldID { get; set; }
        public int WorkflowTaskStepTypesID { get; set; }
        public string Label { get; set; }
        public string Description { get; set; }
        public bool Required { get; set; }
        public int CustomFieldTypeID { get; set; }
        public string Regexp { get; set; }
        public string ValidationMessage { get; set; }
        public bool Multiple { get; set; }
        public string Options { get; set; }
    }
}
