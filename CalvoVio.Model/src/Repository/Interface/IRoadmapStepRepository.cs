/*
 * Declares roadmap step access: CRUD and lookups by step id, a list by roadmap id, and a name
 * check scoped to a roadmap. A set and get pair handles the completion flag, and a details read
 * works by roadmap id.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IRoadmapStepRepository
    {
        RoadmapStepModel GetRoadmapStepByRoadmapStepID(int roadmapStepId);
        IList<RoadmapStepModel> GetAllRoadmapStep();
        int AddNewRoadmapStep(RoadmapStepModel roadmapStepModel);
        bool UpdateRoadmapStep(RoadmapStepModel roadmapStepModel);
        bool IsRoadmapStepNameExists(int roadmapStepId, string roadmapStepName,int roadmapId);
        IList<RoadmapStepModel> GetRoadmapStepByRoadmapID(int roadmapId);
        /// <summary>
        /// Takes one string, not a list of models, for the display order of the steps.
        /// </summary>
        bool PutDisplayOrderOfRoadmapStep(string roadmapStepModel);
        bool DeleteRoadmapStep(int roadmapStepId);
        bool UpdateRoadmapStepIsComplete(int roadmapStepId, bool iscompleted);
        bool GetRoadmapStepIsComplete(int roadmapStepId);
        RoadmapStepDetailsModel GetRoadmapStepDetailsdataByRoadmapID(int roadmapId);
    }
}
