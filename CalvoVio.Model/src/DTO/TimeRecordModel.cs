/*
 * Carries one time booking: who booked it, for which project, phase and relation, on which date
 * and from what time to what time, plus issue, approval, cover type and project filter data. It
 * also holds totals in both TimeSpan and decimal form. None of these values are computed here;
 * each is stored as set.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class TimeRecordModel
    {
        public int TimeRecordID { get; set; }
        public string Name { get; set; }
        public string ProjectName { get; set; }
        public string ProjectPhaseName { get; set; }
        public string DayName { get; set; }
        public Nullable<System.DateTime> BookingDate { get; set; }
        /// <summary>
        /// Non-nullable TimeSpan values, so an unset time reads as TimeSpan.Zero.
        /// </summary>
        public TimeSpan FromTime { get; set; }
        public TimeSpan ToTime { get; set; }
        public string Description { get; set; }
        public int ProjectID { get; set; }
        public Nullable<int> ProjectPhaseID { get; set; }
        public Nullable<int> UserID { get; set; }
        public int RelationID { get; set; }
        public Nullable<int> TimeRecordActivityID { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public DateTime ProjectStartDate { get; set; }
        public System.TimeSpan TotalHours { get; set; }
        public System.TimeSpan HoursBooked { get; set; }
        public decimal RecordsBooked { get; set; }
        public int TimeRecordPresetID { get; set; }

        public Nullable<int> IssueID { get; set; }
        public string TimeIssueID { get; set; }
        public string CreatedBy { get; set; }
        public long count { get; set; }

        public Nullable<TimeSpan> ActualHours { get; set; }
        public int CoverTypeID { get; set; }
        public string CoverTypeName { get; set; }

        /// <summary>
        /// These decimal totals sit beside the TimeSpan totals above; the class does not convert
        /// one into the other, so both must be set to stay consistent.
        /// </summary>
        public Decimal TotalHoursBooked { get; set; }
        public Decimal TotalRecordsBooked { get; set; }

        public bool? ApprovedByEmployee { get; set; }
        public bool? ApprovedByManager { get; set; }
        /// <summary>
        /// A separate string form of BookingDate; it is not derived from it.
        /// </summary>
        public string stringBookingDate { get; set; }
        public string Title { get; set; }

        public string ApplicationVersion { get; set; }

        public string ModuleIDs { get; set; }
        public Nullable<int> ProjectPriorityID { get; set; }
        public Nullable<int> StatusID { get; set; }
        public Nullable<int> ProjectCategoryID { get; set; }

        public Nullable<decimal> Hours { get; set; }

        public Nullable<int> AssignUserID { get; set; }
    }
}
