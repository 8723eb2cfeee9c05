/*
 * Flattens a time record with the names of its project, phase, activity and relation, its total
 * hours, an item total and approval flags.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class TimeRecordWithOtherDataModel
    {
        public int TimeRecordID { get; set; }
        public int RelationID { get; set; }
        public int ProjectID { get; set; }
        /// <summary>
        /// ProjectPhaseID and UserID are non-nullable here though nullable on TimeRecordModel, so a
        /// null there has to become some int value here.
        /// </summary>
        public int ProjectPhaseID { get; set; }
        public int UserID { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public DateTime BookingDate { get; set; }
        public TimeSpan FromTime { get; set; }
        public TimeSpan ToTime { get; set; }
        public string Name { get; set; }
        public int TimeRecordActivityID { get; set; }
        public string ProjectName { get; set; }
        public string ProjectPhaseName { get; set; }
        public TimeSpan TotalHours { get; set; }
        public string ActivityName { get; set; }
        public string RelationName { get; set; }
        public Nullable<int> IssueID { get; set; }
        public Nullable<decimal> TotalOfItem { get; set; }
        public Nullable<bool> ApprovedByEmployee { get; set; }
        public Nullable<bool> ApprovedByManager { get; set; }
    }
}
