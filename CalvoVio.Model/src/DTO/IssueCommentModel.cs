/*
 * One comment on an issue, with its text, the author's ID and user name, and when it was created
 * and changed.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class IssueCommentModel
    {
        public int IssueID { get; set; }
        public string CommentDescription { get; set; }
        public int IssueCommentID { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public string UserName { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
    }
}
