/*
 * One log row for a web service action: the caller's email and IP, the action name, messages, an
 * error type and a status. It sits outside BaseModel and keeps its own nullable created time,
 * updated time and updater ID.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class WebServiceLog
    {
        [Key]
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
    }
}
