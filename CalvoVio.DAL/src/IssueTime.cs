/*
 * Records time spent on an issue both as a decimal hour count and as an optional time span, with
 * an optional end time and description.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class IssueTime : BaseModel<Nullable<int>>
    {
        [Key]
        public int IssueTimeID { get; set; }

        public string Description { get; set; }

        public Nullable<int> IssueID { get; set; }

        public decimal ActualHours { get; set; }

        public Nullable<DateTime> EndTime { get; set; }

        public Nullable<TimeSpan> ActualHour { get; set; }
    }
}
