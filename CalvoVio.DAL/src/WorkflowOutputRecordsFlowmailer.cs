/*
 * An outbound message produced by a workflow step. It holds sender and recipient addresses and
 * phone numbers, a subject, HTML and text bodies, and attachments and headers as strings. It also
 * stores the JSON request text and an external message ID.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class WorkflowOutputRecordsFlowmailer : BaseModel<int?>
    {
        [Key]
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
        /// Soft deletion spans three nullable columns: the flag, the time and the user ID. Nothing
        /// in this class keeps them consistent with one another.
        /// </summary>
        public bool? IsDeleted { get; set; }
        public System.DateTime? DeletedAt { get; set; }
        public int? DeletedUser { get; set; }
        /// <summary>
        /// Nullable, so a row can be marked unprocessed (false) or never marked (null); readers
        /// should handle both.
        /// </summary>
        public bool? IsProcessed { get; set; }
        public string InteractionID { get; set; }
    }
}
