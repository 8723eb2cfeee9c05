/*
 * Logs one notification for a user ID, with its type, title, text, link, an optional creation time
 * and two display flags.
 */
using System;

using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class NotificationLog
    {
        [Key]
        public int NotificationLogID {get; set;}
        public int UserID {get; set;}		
        public int NotificationTypeID {get; set;}
        public string NotificationTitle {get; set;}
        public string Notification {get; set;}
        /// <summary>
        /// Shown is a plain bool while NotificationShow is nullable; they are separate fields and
        /// are not linked here.
        /// </summary>
        public bool Shown {get; set;}
        public bool? NotificationShow {get; set;}
        public DateTime? CreatedAt { get; set; }

        public string NotificationLink { get; set; }
    }
}
