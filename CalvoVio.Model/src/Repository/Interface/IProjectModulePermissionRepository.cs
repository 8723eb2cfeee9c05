/*
 * Declares how project modules are linked to projects. It lists links by project, or by project
 * and module, adds and removes links, and splits modules into assigned and unassigned.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IProjectModulePermissionRepository
    {
        /// <summary>
        /// Filters by both project ID and project module ID.
        /// </summary>
        IList<ProjectModulePermissionModel> GetAssignProjectModuleToProject(int projectID,int projectModuleID);
        bool AddProjectModulePermission(ProjectModulePermissionModel projectmodulepermissionModel);
        /// <summary>
        /// Deletion takes the module ID first, then the project ID.
        /// </summary>
        bool DeleteProjectModuleToProject(int projectmoduleID, int projectID);
        IList<ProjectModulePermissionModel> GetAssignProjectModuleByProjectID(int projectID);
        IList<ProjectModulePermissionModel> GetProjectModuleAssignToProject(int projectID);
        IList<ProjectModulePermissionModel> GetProjectModuleNotAssignToProject(int projectID);
    }
}
