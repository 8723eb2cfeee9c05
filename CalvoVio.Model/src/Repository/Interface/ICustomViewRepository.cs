/*
 * Contract for custom views of a module: fetch by id, list by module id, add, update, delete, a
 * name check scoped by security key, the module's column names, and view details by security id.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;
namespace CalvoVio.Model.Repository.Interface
{
    public interface ICustomViewRepository
    {
        CustomViewModel GetCustomViewByCustomViewID(int customviewId);
        IList<CustomViewModel> GetAllCustomView(int moduleId);
        int AddNewCustomView(CustomViewModel customviewModel);
        bool UpdateCustomView(CustomViewModel customviewModel);
        bool DeleteCustomView(int customviewId);
        bool IsCustomViewNameExists(int customviewId, int securitykeyId, string customviewName);
        IList<ModuleColumnModel> GetAllCustomViewColumnNameByModuleID(int moduleId);

        /// <summary>
        /// Paired lookups for users, groups and roles give those assigned and those not assigned to
        /// a view.
        /// </summary>
        IList<UserModel> GetUserAssignToCustomView(int customviewID);
        IList<UserModel> GetUserNotAssignToCustomView(int customviewID);
        IList<GroupModel> GetGroupAssignToCustomView(int customviewID);
        IList<GroupModel> GetGroupNotAssignToCustomView(int customviewID);
        IList<RoleModel> GetRoleAssignToCustomView(int customviewID);
        IList<RoleModel> GetRoleNotAssignToCustomView(int customviewID);
        IList<CustomViewModel> GetAllCustomViewDetailsBySecurityID(int moduleId);
    }
}
