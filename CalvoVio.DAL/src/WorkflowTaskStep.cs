/*
 * A configured step of a given step type, with a label, dynamic fields, a source type number, an
 * XML column name and specification data. WorkflowTaskStepDetail sets its position within a task.
 */
using System.ComponentModel.DataAnnotations;
namespace CalvoVio.DAL.Entity
{
    public class WorkflowTaskStep : BaseModel<int?>
    {
        [Key]
        public int WorkflowTaskStepID { get; set; }
        public int WorkflowTaskStepTypeID { get; set; }
        public string Label { get; set; }
        public string DynamicFields { get; set; }
        public int SourceType { get; set; }
        public string XmlColumnName { get; set; }
        public string SpecificationData { get; set; }
        public bool? IsDeleted { get; set; }
    }
}
