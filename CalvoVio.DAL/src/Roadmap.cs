using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Roadmap
    /// </summary>
    public class Roadmap : BaseModel<int?>
    {
        /// <summary>
        /// Roadmap ID
        /// </summary>
        [Key]
        public int RoadmapID
        {
            // Key of the roadmap; the other IDs are plain ints with no navigation properties.
            get;
            set;
        }

        /// <summary>
        /// Assignment ID
        /// </summary>
        public int AssignmentID
        {
            // Not nullable, so an unset assignment is saved as 0.
            get;
            set;
        }

        /// <summary>
        /// Relation ID
        /// </summary>
        public int RelationID
        {
            get;
            set;
        }

        /// <summary>
        /// Start date 
        /// </summary>
        public DateTime StartDate
        {
            // Not nullable, so an unset start date is saved as DateTime.MinValue.
            get;
            set;
        }

        /// <summary>
        /// Assesment
        /// </summary>
        public bool Assessment
        {
            // Whether an assessment applies; AssessmentDate is nullable and can stay empty even
            // when this is true.
            get;
            set;
        }

        /// <summary>
        /// Assessment date
        /// </summary>
        public DateTime? AssessmentDate
        {
            get;
            set;
        }

        /// <summary>
        /// Status ID
        /// </summary>
        public int StatusID
        {
            // Plain int; nothing here checks it against the Status table.
            get;
            set;
        }

        /// <summary>
        /// Mentor User id
        /// </summary>
        public int MentorUserID
        {
            // Not nullable, so every roadmap row holds a mentor ID, 0 when unset.
            get;
            set;
        }

        /// <summary>
        /// Nullable progress flags: null means not yet recorded, not false.
        /// </summary>
        public bool? IsStudentFinished
        {
            get;
            set;
        }

        public bool? IsAssignmentAccomplished
        {
            get;
            set;
        }

        public string Comments
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so roadmaps without a type stay valid.
        /// </summary>
        public int? RoadmapTypeID
        {
            get;
            set;
        }

    }
}
