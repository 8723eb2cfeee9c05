/*
 * Describes one user with a list of connection IDs, identity fields, chat and online flags,
 * counts, a notification string and profile paths.
 */
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class UserInfo
    {
        /// <summary>
        /// Null until assigned; one user can hold several connection IDs.
        /// </summary>
        public IList<string> ConnectionId { get; set; }
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }
        public bool isActive { get; set; }
        public bool? IsChatEnable { get; set; }
        public string UserProfilePath { get; set; }
        public bool? IsOnline { get; set; }
        public int OfflineCount { get; set; }
        public int TotalCount { get; set; }
        public string Notification { get; set; }
        public string UNCUserProfilePath { get; set; }
    }
}
