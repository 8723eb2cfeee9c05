/*
 * Records one web service log entry: caller email and IP, action name, error type, custom, system
 * and original messages, a status and update audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WebserviceLogModel
    {
        public int LogID { get; set; }
        public string EmailAddress { get; set; }
        public string CustomMessage { get; set; }
        public string SystemMessage { get; set; }
        public string ActionName { get; set; }
        public string IPAddress { get; set; }
        public string ErrorType { get; set; }
        public DateTime? CreatedDate { get; set; }
        public string OriginalMessage { get; set; }
        public string Status { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUserID { get; set; }
        /// <summary>
        /// A 64-bit count held next to the entry; nothing in this class derives it from the other
        /// fields.
        /// </summary>
        public long count { get; set; }
    }
}
