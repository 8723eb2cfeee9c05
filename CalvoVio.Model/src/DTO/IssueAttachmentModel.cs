/*
 * One file attached to an issue, tied to it by IssueID, with its name, path, and who added or
 * changed it and when.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class IssueAttachmentModel
    {
        public int IssueAttachmentID { get; set; }
        public string IssueAttachmentPath { get; set; }
        public int IssueID { get; set; }
        public string AttachmentName { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
    }
}
