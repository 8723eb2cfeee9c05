/*
 * Stores a named set of TimeRecord field values, without ActualHours, IssueID or the approval
 * flags.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class TimeRecordPreset : BaseModel<int?>
    {
        [Key]
        public int TimeRecordPresetID { get; set; }
        public string Name { get; set; }
        public Nullable<System.DateTime> BookingDate { get; set; }
        /// <summary>
        /// FromTime and ToTime are non-nullable, so a preset that leaves them unset holds
        /// TimeSpan.Zero.
        /// </summary>
        public System.TimeSpan FromTime { get; set; }
        public System.TimeSpan ToTime { get; set; }
        public string Description { get; set; }
        public int ProjectID { get; set; }
        public Nullable<int> ProjectPhaseID { get; set; }
        public Nullable<int> UserID { get; set; }
        public int RelationID { get; set; }
        public Nullable<int> TimeRecordActivityID { get; set; }
        public int CoverTypeID { get; set; }
    }
}
