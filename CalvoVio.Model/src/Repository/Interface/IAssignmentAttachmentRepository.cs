/*
 * Contract for attachments tied to an assignment: list them by assignment id, fetch, add or delete
 * one by its own id, and update an attachment's export file path given only a file id and that
 * path.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IAssignmentAttachmentRepository
    {
        IList<AssignmentAttachmentModel> GetAssignmentAttachmentByAssignmentID(int assignmentId);
        AssignmentAttachmentModel GetAssignmentAttachmentByAssignmentAttachmentID(int assignmentAttachmentId);
        int AddNewAssignmentAttachment(AssignmentAttachmentModel assignmentAttachmentModel);
        bool DeleteAssignmentAttachment(int assignmentAttachmentId);
        bool UpdateAssignmentAttachement(int FileId, string exportFilePath);
    }
}
