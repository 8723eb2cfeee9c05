/*
 * Holds one OPM workflow output record: the step type, printer and template IDs, a key field and
 * value, a UNC string and file name, phone and email addressing, and the subject, content and
 * attachments as strings, with audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WorkflowOutputRecordOPMModel
    {
        public int WorkflowOutputRecordOPMID { get; set; }

        public int WorkflowTaskStepType { get; set; }

        public int PrinterID { get; set; }
        public int TemplateID { get; set; }

        public string KeyField { get; set; }

        public string KeyValue { get; set; }

        public string UNC { get; set; }

        public string FileName { get; set; }

        public string Phone { get; set; }
        public string FromEmail { get; set; }
        public string ToEmail { get; set; }

        /// <summary>
        /// Kept apart from FromEmail and ToEmail, and nothing here keeps the two pairs in step.
        /// </summary>
        public string From { get; set; }

        public string To { get; set; }

        public string CC { get; set; }

        public string BCC { get; set; }

        public string Subject { get; set; }

        public string ContentData { get; set; }

        /// <summary>
        /// A single string rather than a list, so any number of attachments has to fit into this
        /// one value.
        /// </summary>
        public string Attachments { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public int? UpdatedUser { get; set; }

        public int? CreatedUser { get; set; }
    }
}
