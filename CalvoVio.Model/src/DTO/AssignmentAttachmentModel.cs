/*
 * Describes one file attached to an assignment. Each foreign ID is paired with a name field, so a
 * reader gets the assignment and attachment type names without another lookup, plus a stored file
 * path and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class AssignmentAttachmentModel
    {
        public int AssignmentAttachmentID { get; set; }
        public string AssignmentAttachmentPath { get; set; }
        public int AssignmentID { get; set; }
        public string AssignmentName { get; set; }
        public string AttachmentName { get; set; }
        public int AttachmentTypeID { get; set; }
        public string AttachmentTypeName { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
