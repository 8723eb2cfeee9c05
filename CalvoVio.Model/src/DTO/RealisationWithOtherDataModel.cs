using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Time-registration row. FromTime, ToTime and TotalHours are TimeSpan values, while
    /// EstimateHours and TotalActualHours are nullable decimals, so hours come in two different
    /// forms. The class never derives one from another. For example, TotalHours is not computed as
    /// ToTime minus FromTime, and TotalActualHours is not taken from TotalHours, so any of them can
    /// disagree. Value-type fields such as IDs and times read 0 or zero length when they are unset.
    /// </summary>
    public class RealisationWithOtherDataModel
    {
        /// <summary>
        /// Gets and Sets the TimeRecordID
        /// </summary>
        public int TimeRecordID { get; set; }
        /// <summary>
        /// Gets and Sets the ProjectPhaseID
        /// </summary>
        public int ProjectPhaseID { get; set; }
        /// <summary>
        /// Gets and Sets the ProjectID
        /// </summary>
        public int ProjectID { get; set; }
        /// <summary>
        /// Gets and Sets the ProjectName
        /// </summary>
        public string ProjectName { get; set; }
        /// <summary>
        /// Gets and Sets the ProjectPhaseName
        /// </summary>
        public string ProjectPhaseName { get; set; }
        /// <summary>
        /// Gets and Sets the EstimateHours
        /// </summary>
        public Nullable<decimal> EstimateHours { get; set; }

        /// <summary>
        /// Gets and Sets the FromTime
        /// </summary>
        public TimeSpan FromTime { get; set; }

        /// <summary>
        /// Gets and Sets the ToTime
        /// </summary>
        public TimeSpan ToTime { get; set; }

        /// <summary>
        /// Gets and Sets the RelationID
        /// </summary>
        public int RelationID { get; set; }
        /// <summary>
        /// Gets and Sets the RelationName
        /// </summary>
        public string RelationName { get; set; }
        /// <summary>
        /// Gets and Sets the TotalActualHour
        /// </summary>
        public Nullable<decimal> TotalActualHours { get; set; }

        /// <summary>
        /// Gets and Sets the TotalHours
        /// </summary>
        public TimeSpan TotalHours { get; set; }

        /// <summary>
        /// Gets and Sets the BookingDate
        /// </summary>
        public Nullable<DateTime> BookingDate { get; set; }
        /// <summary>
        /// Gets and Sets the count
        /// </summary>
        public long count { get; set; }
    }
}
