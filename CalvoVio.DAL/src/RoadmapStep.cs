/*
 * Describes one ordered step of a roadmap, linked by RoadmapID, with an optional plan date and
 * optional completion and deletion flags. Unlike most entities here, it does not derive from
 * BaseModel.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// RoadmapStep
    /// </summary>
    public class RoadmapStep
    {
        /// <summary>
        /// Roadmap step ID 
        /// </summary>
        [Key]
        public int RoadmapstepID
        {
            get;
            set;
        }

        public string RoadmapstepName
        {
            get;
            set;
        }

        public int RoadmapID
        {
            get;
            set;
        }

        /// <summary>
        /// Non-nullable, so a step always has an order value, and an unset one reads as 0.
        /// </summary>
        public int DisplayOrder
        {
            get;
            set;
        }

        public DateTime? PlanDate
        {
            get;
            set;
        }

        public bool? IsCompleted
        {
            get;
            set;
        }

        public bool? IsDeleted
        {
            get;
            set;
        }
    }
}
