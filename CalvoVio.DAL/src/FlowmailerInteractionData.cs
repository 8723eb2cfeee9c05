/*
 * Holds one message interaction record as auto-properties with no logic or base class. [Key] marks
 * FlowmailerMessageLogID as the identifier.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class FlowmailerInteractionData
    {
        [Key]
        public int FlowmailerMessageLogID { get; set; }
        public string FlowmailerMessageID { get; set; }
        public string KeyFiled { get;set;}
        public string ClassName { get; set; }
        public string KeyValue { get; set; }
        public string LinkTarget { get;set;}
        public string LinkName { get;set;}
        public string Snippet { get; set; }
        public string FlowmailerEventID { get; set; }
        /// <summary>
        /// ReceivedAt is a string, not a DateTime, so callers must parse it themselves.
        /// </summary>
        public string ReceivedAt { get; set; }
        public string recipientAddress { get; set; }
        public string senderAddress { get;set;}
        public string status { get;set;}
        public string subject { get; set; }
    }
}
