/*
 * An output record of a workflow step for an ERP destination: the step type, a KeyField and
 * KeyValue pair, and a ContentData payload.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class WorkflowOutputRecordsERP : BaseModel<int?>
    {
        [Key]
        public int WorkflowOutputRecordERPID { get; set; }
        public int WorkflowTaskStepType { get; set; }
        public string KeyField { get; set; }
        public string KeyValue { get; set; }
        public string ContentData { get; set; }
    }
}
