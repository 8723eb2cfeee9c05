/*
 * Declares attachment records for a roadmap step: a list by step id, then lookup, add and delete
 * by attachment id. The update sets only a file id and a path, in the same shape as the release
 * attachment contract.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IRoadmapStepAttachmentRepository
    {
        IList<RoadmapStepAttachmentModel> GetRoadmapStepAttachmentByRoadmapstepID(int roadmapstepID);
        RoadmapStepAttachmentModel GetRoadmapStepAttachmentByRoadmapStepAttachmentID(int roadmapStepAttachmentId);
        int AddNewRoadmapStepAttachment(RoadmapStepAttachmentModel roadmapStepAttachmentModel);
        bool DeleteRoadmapStepAttachment(int roadmapStepAttachmentId);
        bool UpdateRoadmapStepAttachment(int FileId, string FilePath);
    }
}
