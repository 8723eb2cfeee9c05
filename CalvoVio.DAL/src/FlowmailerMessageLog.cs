/*
 * Log entity derived from BaseModel<Int32?>, keyed by FlowmailerMessageLogID. It shares the
 * interaction record's message, event and link fields, and adds Status and IsSuccessful.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class FlowmailerMessageLog : BaseModel<Int32?>
    {
        [Key]
        public int FlowmailerMessageLogID { get; set; }
        public string FlowmailerMessageID { get; set; }
        public string Status { get; set; }
        public string KeyFiled { get; set; }
        public string KeyValue { get; set; }
        public string LinkTarget { get; set; }
        public string LinkName { get; set; }
        public string Snippet { get; set; }
        public string FlowmailerEventID { get; set; }
        public string ReceivedAt { get; set; }
        /// <summary>
        /// IsSuccessful is non-nullable, so it is false until set.
        /// </summary>
        public bool IsSuccessful { get; set; }
    }
}
