/*
 * Entity with no base class recording, for a schedule ID, a log date and a success flag.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class EventSchedulingLog
    {
        [Key]
        public int SchedulingLogID { get; set; }
        public DateTime SchedulingLogDate { get; set; }
        public int SchedulingID { get; set; }
        public bool IsSuccess { get; set; }
    }
}
