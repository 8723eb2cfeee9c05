/*
 * Holds one Flowmailer workflow output record: message type, sender and recipient addresses and
 * phones, subject, key field and value, HTML and text bodies, headers, attachments, content, the
 * request JSON, the Flowmailer message ID, an interaction ID and an optional task record ID, with
 * audit, deletion and processing fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WorkflowOutputRecordsFlowmailerModel
    {
        public int WorkflowOutputRecordsFlowmailerID { get; set; }

        public int WorkflowTaskStepType { get; set; }

        public int? SecurityKeyID { get; set; }

        public string MessageType { get; set; }

        public string SenderAddress { get; set; }

        public string RecipientAddress { get; set; }

        public string RecipientPhone { get; set; }

        public string SenderPhone { get; set; }

        public string Subject { get; set; }

        public string KeyField { get; set; }

        public string KeyValue { get; set; }

        public string HTMLBody { get; set; }

        public string Attachments { get; set; }

        public string Headers { get; set; }

        public string ContentData { get; set; }

        public string Text { get; set; }

        public string FlowmailerMessageID { get; set; }

        public string JSONRequest { get; set; }

        public int? EmailTemplateID { get; set; }

        /// <summary>
        /// IsDeleted and IsProcessed are nullable bools, so each can be null as a third state
        /// besides true and false.
        /// </summary>
        public bool? IsDeleted { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public int? UpdatedUser { get; set; }

        public int? CreatedUser { get; set; }

        public DateTime? DeletedAt { get; set; }

        public int? DeletedUser { get; set; }

        public bool? IsProcessed { get; set; }

        public string InteractionID { get; set; }

        /// <summary>
        /// Nullable, so a record need not point to a task record.
        /// </summary>
        public int? WorkflowTaskRecordID { get; set; }
    }
}
