/*
 * Holds one issue row joined with project, phase, priority, category, user, assignee and relation
 * names, plus creation and update time and user fields; it has no base class and declares those
 * fields itself.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class IssueWithSelectedData
    {
        [Key]
        public int IssueID { get; set; }
        public string IssueName { get; set; }
        /// <summary>
        /// Hours and TotalActualHours are non-nullable decimals here, unlike in IssueWithOtherData,
        /// so a row must supply both and a new instance starts them at 0.
        /// </summary>
        public decimal Hours { get; set; }
        public string IssueDescription { get; set; }
        public int ProjectID { get; set; }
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
        /// A required flag with no counterpart in IssueWithOtherData.
        /// </summary>
        public bool IsFinal { get; set; }
        public decimal TotalActualHours { get; set; }
        public string AssignUserName { get; set; }
        public Nullable<bool> IsAccepted { get; set; }
        public string RelationName { get; set; }
        public int RelationID { get; set; }
        public string ApplicationVersion { get; set; }
        public Nullable<System.DateTime> DueDate { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public int CreatedUser { get; set; }

    }
}
