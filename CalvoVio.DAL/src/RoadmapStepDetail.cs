/*
 * Holds the free-text planning detail for a roadmap step, with one optional plan date; every other
 * descriptive field is a plain string.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// RoadmapStepDetail
    /// </summary>
    public class RoadmapStepDetail : BaseModel<int?>
    {
        /// <summary>
        /// RoadmapstepDetailID
        /// </summary>
        [Key]
        public int RoadmapstepDetailID
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so a detail row can exist with no step ID set, and code matching it to a
        /// RoadmapStep must handle null.
        /// </summary>
        public int? RoadmapstepID
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public DateTime? PlanDate
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as a string rather than a DateTime, so no date or time format is enforced here.
        /// </summary>
        public string Moment
        {
            get;
            set;
        }

        public string Location
        {
            get;
            set;
        }

        public string Procedures
        {
            get;
            set;
        }

        public string Necessities
        {
            get;
            set;
        }

        public string MentorComments
        {
            get;
            set;
        }

        public string ExpertPlanofAction
        {
            get;
            set;
        }
    }
}
