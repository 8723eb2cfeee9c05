/*
 * Declares the data-access contract for issue comments: list by issue id, read one by comment id,
 * add with an int result, update, and delete.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface IIssueCommentRepository
    {
        /// <summary>
        /// Returns every comment for one issue as an IList; the single-comment read takes the
        /// comment id instead.
        /// </summary>
        IList<IssueCommentModel> GetIssueCommentByIssueID(int issueId);
        IssueCommentModel GetIssueCommentByIssueCommentID(int issueCommentId);
        int AddNewIssueComment(IssueCommentModel issueCommentModel);
        bool UpdateIssueComment(IssueCommentModel issueCommentModel);
        bool DeleteIssueComment(int issuecommentId);
    }
}
