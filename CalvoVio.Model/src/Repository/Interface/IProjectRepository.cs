/*
 * Declares project lookup, listings, add, update, delete, a name check and a detail check.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IProjectRepository
    {
        ProjectModel GetProjectByProjectID(int projectId);
        IList<ProjectModel> GetAllProject();
        int AddNewProject(ProjectModel projectModel);
        bool UpdateProject(ProjectModel projectModel);
        bool DeleteProject(int projectId);
        bool IsProjectNameExists(int projectId, string projectName);
        /// <summary>
        /// Takes no arguments and returns a list of ProjectModel.
        /// </summary>
        IList<ProjectModel> GetAllArchief();
        /// <summary>
        /// Takes no user argument, so any user filter comes from the implementing class.
        /// </summary>
        IList<ProjectModel> GetAllProjectByUser();
        bool IsProjectDetailExists(int projectId);
    }
}
