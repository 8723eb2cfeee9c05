/*
 * Declares listing, active-only listing, lookup, add, update, delete and a name check for project
 * modules.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
   public interface IProjectModuleRepository
    {
        IList<ProjectModuleModel> GetAllProjectModules();
        IList<ProjectModuleModel> GetAllActiveProjectModules();
        ProjectModuleModel GetProjectModuleByProjectModuleID(int ProjectModuleId);
        int AddNewProjectModule(ProjectModuleModel projectmoduleModel);
        bool UpdateProjectModule(ProjectModuleModel projectmoduleModel);
        bool DeleteProjectModule(int ProjectModuleId);
        bool IsProjectModuleExists(int ProjectModuleId, string ProjectModuleName);
        /// <summary>
        /// A second removal method beside DeleteProjectModule; it also takes only the module ID and
        /// returns a bool.
        /// </summary>
        bool UpdateIsDeletedProjectModule(int ProjectModuleId);
    }
}
