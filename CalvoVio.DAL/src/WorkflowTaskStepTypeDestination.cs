/*
 * Names a step destination and stores its output table name as plain text.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class WorkflowTaskStepTypeDestination : BaseModel<int?>
    {
        [Key]
        public int WorkflowTaskStepTypesDestinationID { get; set; }
        public string Name { get; set; }
        public string OutputTable { get; set; }
    }
}
