/*
 * Plain data holder for one IssueTimeID entry: a description and optional end time against an
 * optional IssueID, with nullable creation and update stamps.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class IssueTimeModel
    {
        public string Description { get; set; }
        public DateTime? EndTime { get; set; }
        public int? IssueID { get; set; }
        public int IssueTimeID { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
    }
}
