/*
 * Flat view of one message interaction, combining log fields with the message's recipient, sender,
 * status and subject.
 */
namespace CalvoVio.Model.DTO
{
    public class FlowmailerInteractionModel
    {
        public int FlowmailerMessageLogID { get; set; }
        public string FlowmailerMessageID { get; set; }
        public string KeyFiled { get; set; }
        public string ClassName { get; set; }
        public string KeyValue { get; set; }
        public string LinkTarget { get; set; }
        public string LinkName { get; set; }
        public string Snippet { get; set; }
        public string FlowmailerEventID { get; set; }
        /// <summary>
        /// Held as text, not as a date.
        /// </summary>
        public string ReceivedAt { get; set; }
        /// <summary>
        /// These four use lower-case names, unlike the rest; a serializer that maps member names as
        /// written emits them in that case.
        /// </summary>
        public string recipientAddress { get; set; }
        public string senderAddress { get; set; }
        public string status { get; set; }
        public string subject { get; set; }
    }
}
