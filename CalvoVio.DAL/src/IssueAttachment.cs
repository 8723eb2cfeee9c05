/*
 * Records one file attached to an issue: its path, attachment name and the IssueID it belongs to.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class IssueAttachment : BaseModel<Nullable<int>>
    {
        [Key]
        public int IssueAttachmentID { get; set; }
        public string IssueAttachmentPath { get; set; }
        public int IssueID { get; set; }
        public string AttachmentName { get; set; }
    }
}
