/*
 * An issue of a project with its category, phase, priority, assignee, status, hours, due date and
 * relation, plus names, colours and counts that are joined in for lists.
 */
using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Also filled by dbo.GetIssueByIssueId and dbo.GetAllIssueBySelectedData through SqlQuery,
    /// so the procedures' columns bind to these properties by name.
    /// </summary>
    public class IssueModel
    {
        public int IssueID { get; set; }
        public int? ProjectCategoryID { get; set; }
        public string IssueName { get; set; }
        public int ProjectID { get; set; }
        public int? ProjectPhaseID { get; set; }
        public int? ProjectPriorityID { get; set; }
        public int? UserID { get; set; }
        public string StatusName { get; set; }
        public int? StatusID { get; set; }
        /// <summary>
        /// IsFinal and the other plain bools, ints and decimals read as false or 0 when the source
        /// gives no value, while the nullable ones stay null.
        /// </summary>
        public bool IsFinal { get; set; }
        /// <summary>
        /// Through DataTableExtensions.ToList, a text cell "12.5" becomes 12.5m: decimal cannot be
        /// assigned from a string but is IConvertible, so the value goes through Convert.ChangeType
        /// with the invariant culture.
        /// </summary>
        public decimal? Hours { get; set; }
        public string IssueDescription { get; set; }
        public string AssignUserName { get; set; }
        public string ProjectCategoryName { get; set; }
        public string ProjectName { get; set; }
        public string ProjectPhaseName { get; set; }
        public string ProjectPriorityName { get; set; }
        public string CreatedBy { get; set; }
        public bool? IsAccepted { get; set; }
        public decimal? TotalActualHours { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int RelationID { get; set; }
        public string RelationName { get; set; }
        public string ApplicationVersion { get; set; }
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// The lowercase count is a long, not an int, and a binding by name still needs a column
        /// called count.
        /// </summary>
        public long count { get; set; }
        public int? CoverTypeID { get; set; }
        public string CoverTypeName { get; set; }
        /// <summary>
        /// strDueDate is text kept next to DueDate, and nothing in the class derives one from the
        /// other.
        /// </summary>
        public string strDueDate { get; set; }
        public string Name { get; set; }
        public string UserName { get; set; }
        public decimal TotalEstimateHours { get; set; }
        public string EmailAddress { get; set; }
        public string CreateUserName { get; set; }
        public int CommentCount { get; set; }
        public int AttachmentCount { get; set; }
        public string StatusColor { get; set; }
        public string ProjectCategoryColor { get; set; }
        public string ProjectPriorityColor { get; set; }
        public string DueDateColor { get; set; }
        public string IssueStatus { get; set; }
        public int IssueSubscriptionCount { get; set; }
        public string FinalStatusColor { get; set; }
        public string Remark { get; set; }
        /// <summary>
        /// DisplayActualHours is text, kept separate from the decimal TotalActualHours.
        /// </summary>
        public string DisplayActualHours { get; set; }
    }
}
