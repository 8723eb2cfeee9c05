/*
 * Holds one CalvoVio workflow output record: an optional step type and status, a key field and
 * value, an optional reminder date and remarks, and a cancellation reason ID with its comment,
 * along with audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WorkflowOutputRecordsCalvoVioModel
    {
        public int WorkflowOutputRecordCalvoVioID { get; set; }

        public int? WorkflowTaskStepType { get; set; }

        public int? StatusID { get; set; }

        public string KeyField { get; set; }

        public string KeyValue { get; set; }

        public DateTime? ReminderDate { get; set; }

        public string Remarks { get; set; }

        public int? CancellationReasonID { get; set; }

        public string CancellationComment { get; set; }

        public DateTime? CreatedAt { get; set; }

        public int? CreatedUser { get; set; }

        public DateTime? UpdatedAt { get; set; }


        public int? UpdatedUser { get; set; }

    }
}
