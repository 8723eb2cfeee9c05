/*
 * Logs one message event: message and event IDs, status, a success flag, a key field/value pair,
 * link and snippet data, and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class FlowMailerMessageLogModel
    {
        public int FlowmailerMessageLogID { get; set; }
        public string FlowmailerMessageID { get; set; }
        public string Status { get; set; }
        public string KeyFiled { get; set; }
        public string KeyValue { get; set; }
        public string LinkTarget { get; set; }
        public string LinkName { get; set; }
        public string Snippet { get; set; }
        /// <summary>
        /// Plain bool, so an unset value reads as false.
        /// </summary>
        public bool IsSuccessful { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public string FlowmailerEventID { get; set; }
        /// <summary>
        /// Kept as a string, unlike the DateTime audit fields, so no date parsing or checking
        /// happens here.
        /// </summary>
        public string ReceivedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
    }
}
