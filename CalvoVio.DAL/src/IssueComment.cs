/*
 * Holds one comment text tied by a required IssueID to an issue.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
public class IssueComment : BaseModel<Nullable<int>>
    {
        [Key]
        public int IssueCommentID { get; set; }
        public int IssueID { get; set; }
        public string CommentDescription { get; set; }
    }
}
