/*
 * Holds one issue row joined with the names of its project, phase, priority, category, user,
 * assignee, relation and cover type, plus the total of actual hours.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class IssueWithOtherData : BaseModel<Nullable<int>>
    {
        [Key]
        public int IssueID { get; set; }
        public string IssueName { get; set; }
        public Nullable<decimal> Hours { get; set; }
        public string IssueDescription { get; set; }
        public int ProjectID { get; set; }
        /// <summary>
        /// Unlike Issue, category, phase, priority and user IDs are non-nullable ints here, so each
        /// row must supply them and a new instance starts them at 0.
        /// </summary>
        public int ProjectCategoryID { get; set; }
        public int ProjectPhaseID { get; set; }
        public int ProjectPriorityID { get; set; }
        public int UserID { get; set; }
        public string ProjectName { get; set; }
        public string ProjectPhaseName { get; set; }
        public string ProjectPriorityName { get; set; }
        public string ProjectCategoryName { get; set; }
        public string Name { get; set; }
        public string UserName { get; set; }
        public Nullable<int> StatusID { get; set; }
        /// <summary>
        /// Nullable, so the total may be absent.
        /// </summary>
        public Nullable<decimal> TotalActualHours { get; set; }
        public string AssignUserName { get; set; }
        public Nullable<bool> IsAccepted { get; set; }
        public string RelationName { get; set; }
        public int RelationID { get; set; }
        public string ApplicationVersion { get; set; }
        public Nullable<System.DateTime> DueDate { get; set; }
        public Nullable<int> CoverTypeID { get; set; }
        public string CoverTypeName { get; set; }

    }
}
