/*
 * Holds one user's timesheet setting: a required flag, display name, a single string of activity
 * IDs, and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class TimeSheetSettingModel
    {
        public int TimeSheetSettingID { get; set; }
        public int UserID { get; set; }
        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        public bool IsRequired { get; set; }
        public string DisplayName { get; set; }
        public string TimeRecordActivityIDs { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
    }
}
