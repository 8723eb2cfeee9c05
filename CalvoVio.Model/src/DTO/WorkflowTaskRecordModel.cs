/*
 * Entry tied to one workflow task by WorkflowTaskID, holding a key field and value, source,
 * content data string, status text and an optional planned execution time, with nullable audit
 * fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WorkflowTaskRecordModel
    {
        public int WorkflowTaskRecordID { get; set; }
        public int WorkflowTaskID { get; set; }
        public string KeyField { get; set; }
        public string KeyValue { get; set; }
        public string Source { get; set; }
        public string ContentData { get; set; }
        public DateTime? PlannedExecutionDateTime { get; set; }
        public string Status { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        
    }
}
