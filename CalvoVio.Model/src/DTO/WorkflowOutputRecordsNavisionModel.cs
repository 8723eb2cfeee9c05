/*
 * Holds one Navision workflow output record: the step type, a key field and value, a content
 * string and nullable audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WorkflowOutputRecordsNavisionModel
    {
        /// <summary>
        /// Its ID property carries ERP in its name, unlike the class.
        /// </summary>
        public int WorkflowOutputRecordERPID { get; set; }

        public int WorkflowTaskStepType { get; set; }

        public string KeyField { get; set; }

        public string KeyValue { get; set; }

        public string ContentData { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public int? UpdatedUser { get; set; }

        public int? CreatedUser { get; set; }
    }
}
