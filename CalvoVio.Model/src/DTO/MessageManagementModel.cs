/*
 * A chat message between two users, with offline and total counts and profile paths for display.
 * Its two computed properties work from MsgDate, not SendDateTime, and read DateTime.Now on every
 * call. Because of this their results change over time and depend on the local clock.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class MessageManagementModel
    {
        public int MessageID { get; set; }
        public int FromUserID { get; set; }
        public int ToUserID { get; set; }
        public string Message { get; set; }
        public DateTime SendDateTime { get; set; }
        public bool IsOffline { get; set; }
        public string FromUser { get; set; }
        public string ToUser { get; set; }
        /// <summary>
        /// Returns the elapsed minutes from MsgDate to now as TotalMinutes, with the fraction kept;
        /// it never returns null even though the type is nullable. For a message sent 90 seconds
        /// ago it gives 1.5.
        /// </summary>
        public double? DiffrentHour
        {
            get
            {
                var diff = DateTime.Now - MsgDate;
                return diff.TotalMinutes;
            }
        }
        /// <summary>
        /// Puts the age of MsgDate into the first bracket it fits, checking from the smallest
        /// upward. For example, 30 minutes gives 1800 seconds, which is not below 120 but is below
        /// 2700, so the result is "30 minutes ago".
        /// </summary>
        public string TimeLine
        {
            get
            {
                var diff = DateTime.Now - MsgDate;
                var secs = diff.TotalSeconds;
                // A MsgDate later than now gives a negative span and the text "not yet".
                if (secs < 0)
                {
                    return "not yet";
                }
                if (secs < 60)
                {
                    // diff.Seconds is the seconds part of the span, which under one minute equals
                    // the whole count; exactly 1 gets the singular wording.
                    string secLabel = diff.Seconds == 1 ? "one second ago" : (diff.Seconds + " seconds ago");
                    return secLabel;
                }
                if (secs < 2 * 60)
                {
                    return "a minute ago";
                }
                if (secs < 45 * 60)
                {
                    return (diff.Minutes) + " minutes ago";
                }
                // From 45 up to 90 minutes the text is a fixed "an hour ago"; from 90 minutes the
                // hour count is used, so 100 minutes gives "1 hours ago".
                if (secs < 90 * 60)
                {
                    return "an hour ago";
                }
                if (secs < 24 * 60 * 60)
                {
                    return (diff.Hours) + " hours ago";
                }
                // Anything from 24 up to 48 hours gives "yesterday", whatever the calendar day.
                if (secs < 48 * 60 * 60)
                {
                    return "yesterday";
                }
                if (secs < 7 * 24 * 60 * 60)
                {
                    return (diff.Days) + " days ago";
                }
                if (secs < 14 * 24 * 60 * 60)
                {
                    return "a week ago";
                }
                if (secs < 28 * 24 * 60 * 60)
                {
                    // diff.Days / 7 is integer division, so 20 days gives 2 and "2 weeks ago".
                    return (Convert.ToInt32(diff.Days / 7)) + " weeks ago";
                }
                // The month bracket runs up to 360 days (12 times 30). It floors days over 30, so
                // 100 days gives 3 months and 40 days gives 1, which reads "one month ago".
                if (secs < 12 * 30 * 24 * 60 * 60)
                {
                    int months = Convert.ToInt32(Math.Floor((double)diff.Days / 30));
                    return months <= 1 ? "one month ago" : (months + " months ago");
                }
                // Years floor days over 365, so an age of 360 to 364 days gives 0, and the <= 1
                // test still shows "one year ago"; 800 days gives "2 years ago".
                int years = Convert.ToInt32(Math.Floor((double)diff.Days / 365));
                return years <= 1 ? "one year ago" : (years + " years ago");

            }
        }
        public bool isRecive { get; set; }
        public DateTime MsgDate { get; set; }
        public string UserProfilePath { get; set; }
        /// <summary>
        /// TimeDiff is a plain settable string and is not filled from TimeLine by this class.
        /// </summary>
        public string TimeDiff { get; set; }
        public int OfflineCount { get; set; }
        public int TotalCount { get; set; }
        public string UNCUserProfilePath { get; set; }
    }
}
