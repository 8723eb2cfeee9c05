/*
 * Holds preset issue field values for a project, with title, version, phase, priority, status,
 * category, hours, assigned user and due date.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class IssuePreset : BaseModel<Nullable<int>>
    {
        [Key]
        public int IssuePresetID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int ProjectID { get; set; }
        public Nullable<int> ProjectPhaseID { get; set; }
        public Nullable<int> UserID { get; set; }
        public int CoverTypeID { get; set; }
        public string Title { get; set; }
        public string ApplicationVersion { get; set; }
        /// <summary>
        /// Module IDs are kept in one string here, while IssueModule rows link modules to a preset
        /// through IssuePresetID.
        /// </summary>
        public string ModuleIDs { get; set; }
        public Nullable<int> ProjectPriorityID { get; set; }
        public Nullable<int> StatusID { get; set; }
        public Nullable<int> ProjectCategoryID { get; set; }
        public Nullable<decimal> Hours { get; set; }
        public Nullable<int> AssignUserID { get; set; }
        public Nullable<System.DateTime> DueDate { get; set; }
    }
}
