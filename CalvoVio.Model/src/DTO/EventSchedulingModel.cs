/*
 * Holds a scheduled item linked to a report, with a name, a time, a UNC path and audit fields, and
 * a companion log record that points back to it by SchedulingID and records whether it succeeded.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class EventSchedulingModel
    {

        public int SchedulingID { get; set; }
        public string SchedulingName { get; set; }
        /// <summary>
        /// SchedulingTime is a TimeSpan rather than a DateTime, so it carries no date part.
        /// </summary>
        public TimeSpan SchedulingTime { get; set; }
        public string UNCPath { get; set; }
        public int ReportID { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string ReportName { get; set; }
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// IsSuccess is a plain bool, so a log entry cannot express an unknown outcome; an unset one
    /// reads as false.
    /// </summary>
    public class EventSchedulingLogModel
    {

        public int SchedulingLogID { get; set; }
        public DateTime SchedulingLogDate { get; set; }
        public int SchedulingID { get; set; }
        public bool IsSuccess { get; set; }
    }



}
