/*
 * Logs the outcome of one step run against one task record: success as a plain bool, plus the
 * message and specification as text.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class WorkflowOutputLog : BaseModel<int?>
    {
        [Key]
        public int WorkflowOutputLogID { get; set; }
        public int WorkflowTaskRecordID { get; set; }
        public int WorkflowTaskStepID { get; set; }
        public bool IsSuccesful { get; set; }
        public string LogMessage { get; set; }
        public string LogSpecification { get; set; }
    }
}
