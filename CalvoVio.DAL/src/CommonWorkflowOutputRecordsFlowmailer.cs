/*
 * Entity pairing a key field and key value with a message id, all three stored as strings, under
 * an int key.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class CommonWorkflowOutputRecordsFlowmailer
    {
        [Key]
        public int WorkflowOutputRecordsFlowmailerID { get; set; }

        public string  KeyField { get; set; }

        public string KeyValue { get; set; }

        public string FlowmailerMessageID { get; set; }
    }
}
