/*
 * Contract for custom pages: fetch, list, add, update and delete by id, a name existence check, an
 * UpdateIsDeleted call, and lists of pages by security key id or by assignment setting. For users,
 * groups and roles it offers paired lookups of those assigned and not assigned to a page, with the
 * same pairing for header templates under a security key.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface ICustomPageRepository
    {
        CustomPageModel GetCustomPageByCustomPageID(int customPageID);
        IList<CustomPageModel> GetAllCustomPage();
        int AddNewCustomPage(CustomPageModel customModel);
        bool UpdateCustomPage(CustomPageModel customModel);
        bool DeleteCustomPage(int customPageID);
        bool IsCustomPageExists(int customPageID, string PageName);
        IList<SecurityKeyModel> GetAllSecurityKeyForCustomPage();
        IList<UserModel> GetUserAssignToCustomPage(int customPageID);
        IList<UserModel> GetUserNotAssignToCustomPage(int customPageID);
        IList<GroupModel> GetGroupAssignToCustomPage(int customPageID);
        IList<GroupModel> GetGroupNotAssignToCustomPage(int customPageID);
        IList<RoleModel> GetRoleAssignToCustomPage(int customPageID);
        IList<RoleModel> GetRoleNotAssignToCustomPage(int customPageID);
        IList<CustomPageModel> GetAllCustomPageBySecurityKeyID(int moduleId);
        IList<CustomPageHeaderTemplateModel> GetHeaderTemplateAssignToCustomPage(int customPageID, int securityKeyId);
        IList<CustomPageHeaderTemplateModel> GetHeaderTemplateNotAssignToCustomPage(int customPageID, int securityKeyId);
        bool UpdateIsDeletedCustomPage(int customPageID);
        /// <summary>
        /// The ids arrive as one string, not a list.
        /// </summary>
        IList<CustomPageModel> GetAllCustomPageByAssignmentSetting(string ids);
    }
}
