/*
 * Stores a reusable set of issue values: project and phase, cover type, title, version, modules,
 * priority, status, category, hours, assignee, due date, subscriptions and releases, plus audit
 * fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class IssuePresetModel
    {
        public int IssuePresetID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// ProjectID and CoverTypeID are plain ints and read as 0 when unset, while most other
        /// lookups are nullable.
        /// </summary>
        public int ProjectID { get; set; }
        public Nullable<int> ProjectPhaseID { get; set; }
        public Nullable<int> UserID { get; set; }
        public int CoverTypeID { get; set; }
        public string Title { get; set; }
        
        public string ApplicationVersion { get; set; }
        /// <summary>
        /// Held as one string, not a collection, so its format is not set by this class.
        /// </summary>
        public string ModuleIDs { get; set; }
        
        public Nullable<int> ProjectPriorityID { get; set; }
        public Nullable<int> StatusID { get; set; }
        public Nullable<int> ProjectCategoryID { get; set; }
        public Nullable<decimal> Hours { get; set; }
        public Nullable<int> AssignUserID { get; set; }
        public Nullable<System.DateTime> DueDate { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        /// <summary>
        /// Separate from DueDate, and nothing in this class keeps the string and the DateTime in
        /// step.
        /// </summary>
        public string stringDueDate { get; set; }       
        /// <summary>
        /// Like ModuleIDs, these are plain strings rather than lists.
        /// </summary>
        public string SubscriptionIDs { get; set; }
        public string ReleaseIDs { get; set; }
    }
}
