/*
 * Declares comment records for a release: a list by release id, then single lookup, add, update
 * and delete by comment id, with the add returning an int.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IReleaseCommentRepository
    {
        IList<ReleaseCommentModel> GetReleaseCommentByReleaseID(int releaseId);
        ReleaseCommentModel GetReleaseCommentByReleaseCommentID(int releaseCommentId);
        int AddNewReleaseComment(ReleaseCommentModel releaseCommentModel);
        bool UpdateReleaseComment(ReleaseCommentModel releaseCommentModel);
        bool DeleteReleaseComment(int releasecommentId);
    }
}
