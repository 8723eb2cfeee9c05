/*
 * Defines a step type with a nullable destination link, a name, and text columns for fixed fields
 * and a custom fields column.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class WorkflowTaskStepType : BaseModel<int?>
    {
        [Key]
        public int WorkflowTaskStepTypesID { get; set; }
        public int? WorkflowTaskStepTypeDestinationID { get; set; }
        public string Name { get; set; }
        public string FixedFields { get; set; }
        public string CustomFieldsColumn { get; set; }
    }
}
