/*
 * Declares attachment records for a release: a list by release id, then lookup, add and delete by
 * attachment id. The update sets only a file id and a path.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IReleaseAttachmentRepository
    {
        IList<ReleaseAttachmentModel> GetReleaseAttachmentByReleaseID(int releaseId);
        ReleaseAttachmentModel GetReleaseAttachmentByReleaseAttachmentID(int releaseAttachmentId);
        int AddNewReleaseAttachment(ReleaseAttachmentModel releaseAttachmentModel);
        bool DeleteReleaseAttachment(int releaseAttachmentId);
        bool UpdateReleaseAttachment(int fileId, string filePath);
    }
}
