/*
 * Holds one user login record: user, IP address, email, session ID, login time, and a nullable
 * logout time that is null when none is set.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class UserLoginHistoryModel
    {
        public int UserLoginHistoryID { get; set; }
        public int UserID { get; set; }
        public string IPAddress { get; set; }
        public string EmailAddress { get; set; }
        public DateTime LoginDateAndTime { get; set; }
        public DateTime? LogoutDateAndTime { get; set; }
        public string SessionID { get; set; }

    }

}
