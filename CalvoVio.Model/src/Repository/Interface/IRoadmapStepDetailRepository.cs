/*
 * Declares detail records for roadmap steps: lookup by detail id or by step id, a list, add and
 * update. It also has an existence check on the detail id and step id pair, and a plan date
 * update.
 */
using System;
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IRoadmapStepDetailRepository
    {
        RoadmapStepDetailModel GetRoadmapStepDetailByRoadmapStepDetailID(int roadmapstepdetailId);
        IList<RoadmapStepDetailModel> GetAllRoadmapStepDetails();
        int AddNewRoadmapStepDetails(RoadmapStepDetailModel roadmapstepdetailModel);
        bool UpdateRoadmapStepDetails(RoadmapStepDetailModel roadmapstepdetailModel);
        bool IsRoadmapstepDetailsExists(int roadmapstepdetailId, int roadmapstepId);
        RoadmapStepDetailModel GetRoadmapStepDetailByroadmapstepId(int roadmapstepId);
        /// <summary>
        /// DateTime? lets a caller pass null for the plan date; the using System line supplies
        /// DateTime.
        /// </summary>
        bool UpdateRoadmapStepPlanDate(int roadmapstepid, DateTime? plandate);
    }
}
