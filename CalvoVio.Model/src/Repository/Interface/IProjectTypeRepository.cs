/*
 * Declares full and active-only listing, lookup, add, update, delete and a name check for project
 * types.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IProjectTypeRepository
    {
        IList<ProjectTypeModel> GetAllProjectType();
        IList<ProjectTypeModel> GetAllActiveProjectType();
        ProjectTypeModel GetProjectTypeByProjectTypeId(int id);
        int AddNewProjectType(ProjectTypeModel projectModel);
        bool UpdateProjectType(ProjectTypeModel projectModel);
        bool DeleteProjectType(int projectTypeID);
        /// <summary>
        /// Checks a name together with a project type ID, returning a bool.
        /// </summary>
        bool IsProjectTypeExists(int projectTypeID, string name);
    }
}
