/*
 * Records the outcome of one workflow task step for one task record, with a success flag, a log
 * message, a specification text and nullable audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WorkFlowOutputLogModel
    {
        public int WorkflowOutputLogID { get; set; }

        public int WorkflowTaskRecordID { get; set; }
        public int WorkflowTaskStepID { get; set; }
        public bool IsSuccesful { get; set; }

        public string LogMessage { get; set; }

        public string LogSpecification { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public int? UpdatedUser { get; set; }

        public int? CreatedUser { get; set; }
    }
}
