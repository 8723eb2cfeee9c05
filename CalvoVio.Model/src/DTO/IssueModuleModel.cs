/*
 * Plain data holder linking a ProjectModuleID to an optional IssueID or IssuePresetID, with
 * nullable creation and update stamps.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class IssueModuleModel
    {
        public int IssueModuleID { get; set; }
        public int ProjectModuleID { get; set; }
        public int? IssueID { get; set; }
        public int? IssuePresetID { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
    }
}
