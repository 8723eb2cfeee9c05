/*
 * Declares lookup, listing, add, update and delete for project priorities. It also has two name
 * checks and a related-detail check.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IProjectPriorityRepository
    {
        ProjectPriorityModel GetProjectPriorityByProjectPriorityID(int projectPriorityId);
        IList<ProjectPriorityModel> GetAllProjectPriority();
        int AddNewProjectPriority(ProjectPriorityModel projectPriorityModel);
        bool UpdateProjectPriority(ProjectPriorityModel projectPriorityModel);
        bool DeleteProjectPriority(int projectPriorityId);
        /// <summary>
        /// Three-argument name check including pid.
        /// </summary>
        bool IsProjectPriorityNameExists(int projectPriorityId, int pid, string projectPriorityName);
        /// <summary>
        /// Two-argument name check without pid.
        /// </summary>
        bool IsPriorityNameExists(int projectPriorityId, string projectPriorityName);
        bool IsPriorityDetailExist(int projectPriorityId);
    }
}
