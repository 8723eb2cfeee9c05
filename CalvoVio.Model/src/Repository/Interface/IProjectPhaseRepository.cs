/*
 * Declares project phases: lookup by phase ID, lists by project or in full, add, update and
 * delete. It also has two name checks and a related-detail check.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IProjectPhaseRepository
    {
        ProjectPhaseModel GetProjectPhaseByProjectPhaseID(int projectPhaseId);
        IList<ProjectPhaseModel> GetProjectPhaseByProjectID(int projectId);
        IList<ProjectPhaseModel> GetAllProjectPhase();
        int AddNewProjectPhase(ProjectPhaseModel projectPhaseModel);
        bool UpdateProjectPhase(ProjectPhaseModel projectPhaseModel);
        bool DeleteProjectPhase(int projectPhaseId);
        /// <summary>
        /// Name check taking phase ID, an extra pid and the name.
        /// </summary>
        bool IsProjectPhaseNameExists(int projectPhaseId, int pid, string projectPhaseName);
        /// <summary>
        /// Two-argument name check without pid.
        /// </summary>
        bool ManageIsProjectPhaseNameExists(int projectPhaseId, string projectPhaseName);
        bool IsProjectPhaseDetailExist(int phaseID);
        /// <summary>
        /// Takes a project ID like GetProjectPhaseByProjectID and also returns a list.
        /// </summary>
        IList<ProjectPhaseModel> GetAllProjectPhaseByProjectID(int projectId);
    }
}
