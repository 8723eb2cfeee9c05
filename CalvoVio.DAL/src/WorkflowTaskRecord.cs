/*
 * One record for a workflow task: a KeyField and KeyValue pair, a source, content data, a status
 * kept as free text and an optional planned execution time.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace CalvoVio.DAL.Entity
{
    public class WorkflowTaskRecord : BaseModel<int?>
    {
        [Key]
        public int WorkflowTaskRecordID { get; set; }
        public int WorkflowTaskID { get; set; }
        public string KeyField { get; set; }
        public string KeyValue { get; set; }
        public string Source { get; set; }
        public string ContentData { get; set; }
        public string Status { get; set; }
        public DateTime? PlannedExecutionDateTime { get; set; }
    }
}
