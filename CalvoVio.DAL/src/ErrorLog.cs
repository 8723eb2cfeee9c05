using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// One error logged by ErrorLogHandling.SaveError; like WebServiceLog it has no BaseModel base
    /// and tracks its own date.
    /// </summary>
    public class ErrorLog
    {
        [Key]
        public int ErrorLogID { get; set; }
        public string IPAddress { get; set; }
        public string ErrorType { get; set; }
        public string ActionName { get; set; }
        public string StackTrace { get; set; }
        public string SystemMessage { get; set; }
        public string CustomMessage { get; set; }
        public DateTime? CreatedDate { get; set; }
    }
}
