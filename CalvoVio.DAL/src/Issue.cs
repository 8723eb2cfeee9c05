/*
 * Holds one issue on a project, with optional hours, category, phase, priority, user, status,
 * acceptance, cover type and due date; only the project ID is a required reference.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class Issue : BaseModel<Nullable<int>>
    {
        [Key]
        public int IssueID { get; set; }
        public string IssueName { get; set; }
        /// <summary>
        /// Nullable decimal, so an issue may have no hours entered.
        /// </summary>
        public Nullable<decimal> Hours { get; set; }
        public string IssueDescription { get; set; }
        public int ProjectID { get; set; }
        public Nullable<int> ProjectCategoryID { get; set; }
        public Nullable<int> ProjectPhaseID { get; set; }
        public Nullable<int> ProjectPriorityID { get; set; }
        public Nullable<int> UserID { get; set; }
        public Nullable<int> StatusID { get; set; }
        public Nullable<bool> IsAccepted { get; set; }
        public string ApplicationVersion { get; set; }
        public Nullable<System.DateTime> DueDate { get; set; }
        public Nullable<int> CoverTypeID { get; set; }
    }
}
