/*
 * One notification logged for a user under a notification type, with title, text, link and a Shown
 * flag. TotalCount and TotalNotificationShowCount are nullable counts. TimeDiff is a plain string
 * here, not computed the way MessageManagementModel.TimeLine is.
 */
namespace CalvoVio.Model.DTO
{
    using System;

    public class NotificationLogModel
    {
        public int NotificationLogID { get; set; }

        public int UserID { get; set; }

        public int NotificationTypeID { get; set; }

        public string Notification { get; set; }
        public string NotificationTitle { get; set; }

        public bool Shown { get; set; }

        public int? TotalCount { get; set; }
        public bool? NotificationShow { get; set; }
        public int? TotalNotificationShowCount { get; set; }
        public DateTime? CreatedAt { get; set; }
        public string TimeDiff { get; set; }
        public string NotificationLink { get; set; }
    }
}
