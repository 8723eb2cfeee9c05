/*
 * Declares lookup, listing, add, update and delete for project categories. It also has two name
 * checks and a check for related detail.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IProjectCategoryRepository
    {
        ProjectCategoryModel GetProjectCategoryByProjectCategoryID(int projectCategoryId);
        IList<ProjectCategoryModel> GetAllProjectCategory();
        int AddNewProjectCategory(ProjectCategoryModel projectCategoryModel);
        bool UpdateProjectCategory(ProjectCategoryModel projectCategoryModel);
        bool DeleteProjectCategory(int projectCategoryId);
        /// <summary>
        /// Checks a name against a category ID and an extra pid argument.
        /// </summary>
        bool IsProjectCategoryNameExists(int projectCategoryId, int pid, string projectCategoryName);
        /// <summary>
        /// Two-argument variant of the name check, without pid.
        /// </summary>
        bool ManageIsProjectCategoryNameExists(int projectCategoryId, string projectCategoryName);
        bool IsProjectCategoryDetailExist(int projectCategoryId);
    }
}
