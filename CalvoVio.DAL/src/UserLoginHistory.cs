/*
 * Logs one sign-in: the user ID, IP address, email, login time and session ID, plus a logout time
 * that may be null.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class UserLoginHistory
    {
        [Key]
        public int UserLoginHistoryID { get; set; }
        public int UserID { get; set; }
        public string IPAddress { get; set; }
        public string EmailAddress { get; set; }
        public System.DateTime LoginDateAndTime { get; set; }
        public Nullable<System.DateTime> LogoutDateAndTime { get; set; }
        public string SessionID { get; set; }
    }
}
