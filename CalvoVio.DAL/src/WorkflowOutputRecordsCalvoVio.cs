/*
 * An output record for a workflow step. It identifies its target by a KeyField and KeyValue pair
 * and carries status, reminder, remarks and cancellation data; every ID and the date are nullable.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace CalvoVio.DAL.Entity
{
    public class WorkflowOutputRecordsCalvoVio : BaseModel<int?>
    {
        [Key]
        public int WorkflowOutputRecordCalvoVioID { get; set; }
        public int? WorkflowTaskStepType { get; set; }
        public int? StatusID { get; set; }
        public string KeyField { get; set; }
        public string KeyValue { get; set; }
        public DateTime? ReminderDate { get; set; }
        public string Remarks { get; set; }
        public int? CancellationReasonID { get; set; }
        public string CancellationComment { get; set; }
    }
}
