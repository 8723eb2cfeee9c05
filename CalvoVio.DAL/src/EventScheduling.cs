/*
 * Entity for a schedule entry with name, TimeSpan time, UNC path, report link and active flag.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class EventScheduling:BaseModel<int?>
    {
        [Key]
        public int SchedulingID { get; set; }
        public string SchedulingName { get; set; }
        /// <summary>
        /// Non-nullable TimeSpan; an unset value is TimeSpan.Zero.
        /// </summary>
        public TimeSpan SchedulingTime { get; set; }
        public string UNCPath { get; set; }
        public int ReportID { get; set; }
        public bool IsActive { get; set; }
    }
}
