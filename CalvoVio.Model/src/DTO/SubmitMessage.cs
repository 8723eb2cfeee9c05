/*
 * Mail message shape with attachments, free-form data, headers, HTML and text bodies, a type,
 * addresses and a subject; two small classes hold an attachment and a header name/value pair.
 */
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class SubmitMessage
    {
        /// <summary>
        /// Null until assigned, as is the headers list.
        /// </summary>
        public List<attachments> attachments { get; set; }
        /// <summary>
        /// Values are typed object, so any value may be stored under a string key.
        /// </summary>
        public Dictionary<string, object> data { get; set; }
        public List<NameValue> headers { get; set; }
        public string html { get; set; }
        public string messageType { get; set; }
        public string recipientAddress { get; set; }
        public string senderAddress { get; set; }
        public string subject { get; set; }
        public string text { get; set; }
    }

    public class attachments
    {
        public string content { get; set; }
        public string contentId { get; set; }
        public string contentType { get; set; }
        public string filename { get; set; }
    }

    public class NameValue
    {
        public string name { get; set; }
        public string value { get; set; }
    }
}
