/*
 * Holds a reusable time booking template with name, date, from and to times, description, project,
 * phase, user, relation, activity, cover type and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class TimeRecordPresetModel
    {
        public int TimeRecordPresetID { get; set; }
        public string Name { get; set; }
        public Nullable<System.DateTime> BookingDate { get; set; }
        public TimeSpan FromTime { get; set; }
        public TimeSpan ToTime { get; set; }
        public string Description { get; set; }
        public int ProjectID { get; set; }
        public Nullable<int> ProjectPhaseID { get; set; }
        public Nullable<int> UserID { get; set; }
        public int RelationID { get; set; }
        /// <summary>
        /// Non-nullable here, while TimeRecordModel keeps TimeRecordActivityID nullable, so copying
        /// a null from there needs a chosen value.
        /// </summary>
        public int TimeRecordActivityID { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public int CoverTypeID { get; set; }
    }
}
