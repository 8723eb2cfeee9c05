/*
 * Records one time booking. It holds a date, from and to times, a description, a project and
 * optional phase, a user, a relation, an activity and an issue. It also holds actual hours and
 * employee and manager approval flags.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class TimeRecord : BaseModel<int?>
    {
        [Key]
        public int TimeRecordID { get; set; }
        public Nullable<System.DateTime> BookingDate { get; set; }
        /// <summary>
        /// FromTime and ToTime are non-nullable TimeSpans that default to TimeSpan.Zero. Nothing in
        /// this class relates them to each other or to ActualHours.
        /// </summary>
        public System.TimeSpan FromTime { get; set; }
        public System.TimeSpan ToTime { get; set; }
        public string Description { get; set; }
        public int ProjectID { get; set; }
        public Nullable<int> ProjectPhaseID { get; set; }
        public Nullable<int> UserID { get; set; }
        public int RelationID { get; set; }
        public Nullable<int> TimeRecordActivityID { get; set; }
        public Nullable<int> IssueID { get; set; }
        public Nullable<System.TimeSpan> ActualHours { get; set; }
        public int CoverTypeID { get; set; }
        public Nullable<bool> ApprovedByEmployee { get; set; }
        public Nullable<bool> ApprovedByManager { get; set; }
    }
}
