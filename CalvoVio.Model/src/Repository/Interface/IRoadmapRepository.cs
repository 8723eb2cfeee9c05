/*
 * Declares roadmap access: CRUD by roadmap id, and job lists by mentor user id or by a filtered,
 * paged search. It also covers mentor and user lists, status updates, and the finalize steps with
 * their flags and comment.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IRoadmapRepository
    {
        RoadmapModel GetRoadmapByRoadmapID(int roadmapId);
        IList<RoadmapModel> GetAllRoadmap();
        int AddNewRoadmap(RoadmapModel roadmapModel);
        bool UpdateRoadmap(RoadmapModel roadmapModel);
        /// <summary>
        /// Checks against three int ids and no name string, so callers pass the roadmap, assignment
        /// and relation ids.
        /// </summary>
        bool IsRoadmapNameExists(int roadmapId, int assignmentID,int relationID);
        IList<RoadmapModel> GetJoblistByMentorUserID(int mentorUserID);
        bool UpdateStatusforsynergyportal(int statusID,int roadmapID);
        IList<RelationModel> GetAllRelationNamebyUserId(int userId);
        IList<UserInfo> GetAllUserForConfigration();
        IList<UserModel> GetAllMentorList(int userid,string mentordimensionid,int mentorRole);
        RoadmapModel GetRoadmapEmailByRelationID(int relationId);
        /// <summary>
        /// Every filter is a string; pageNo, pageCount, sortOrder and sortName come last.
        /// </summary>
        IList<RoadmapModel> GetallJobList(string Sporter, string assignmentIds, string statusIds, string dimentionIds, string dimentionvaluesIds, bool sortOrder, string sortName, int pageNo, int pageCount);
        bool UpdateRoadmapStatus(RoadmapModel roadmapModel);
        IList<RoadmapModel> GetAllRoadMapDetailForFinalize(int roadmapId);
        bool UpdateRoadmapStudentFinalized(int roadmapId, bool studentfinish, int assignmentID );
        bool UpdateRoadmapFinalized(int roadmapId, bool studentfinish, bool assignmentaccomplished, string comment, int assignmentID);
    }
}
