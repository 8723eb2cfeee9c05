/*
 * Declares the contract for issue attachments: list by issue id, read one by attachment id, add,
 * delete, and update a file's export path.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface IIssueAttachmentRepository
    {
        IList<IssueAttachmentModel> GetIssueAttachmentByIssueID(int issueId);
        IssueAttachmentModel GetIssueAttachmentByIssueAttachmentID(int issueAttachmentId);
        int AddNewIssueAttachment(IssueAttachmentModel issueAttachmentModel);
        bool DeleteIssueAttachment(int issueAttachmentId);
        /// <summary>
        /// Receives a file id and an export path string rather than a model, so only the path can
        /// be changed through this call.
        /// </summary>
        bool UpdateIssueAttachement(int FileId, string exportFilePath);
    }
}
