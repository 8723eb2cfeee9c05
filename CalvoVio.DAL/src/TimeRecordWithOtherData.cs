/*
 * Carries a time record joined with readable names: the user display name, the project and phase
 * names, the activity name and the relation name.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class TimeRecordWithOtherData
    {
        
        #region Other Database columns
        /// <summary>
        /// Unlike in TimeRecord, ProjectPhaseID, UserID, TimeRecordActivityID and BookingDate are
        /// non-nullable here, so none of them can hold null. When unset they are 0 or
        /// DateTime.MinValue, while IssueID and the approval flags stay nullable.
        /// </summary>
        [Key]
        public int TimeRecordID { get; set; }
        public int RelationID { get; set; }
        public int ProjectID { get; set; }
        public int ProjectPhaseID { get; set; }
        public int UserID { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public System.DateTime BookingDate { get; set; }
        public System.TimeSpan FromTime { get; set; }
        public System.TimeSpan ToTime { get; set; }
        public int TimeRecordActivityID { get; set; }
        public string ProjectName { get; set; }
        public string ProjectPhaseName { get; set; }
        public string ActivityName { get; set; }
        public string RelationName { get; set; }
        public Nullable<int> IssueID { get; set; }
        public Nullable<bool> ApprovedByEmployee { get; set; }
        public Nullable<bool> ApprovedByManager { get; set; }
        #endregion
        
    }
}
