/*
 * Contract granting custom pages to users, groups or roles: add returns a bool, while the three
 * removals, each keyed by grantee id and page id, return nothing.
 */
using CalvoVio.Model.DTO;
namespace CalvoVio.Model.Repository.Interface
{
   public interface ICustomPagePermissionRepository
    {
       bool AddCustomPagePermission(CustomPagePermissionModel custompagepermissionModel);
       void DeleteCustomPagePermissionToUser(int userID, int custompageId);
       void DeleteCustomPagePermissionToGroup(int groupID, int custompageId);
       void DeleteCustomPagePermissionToRole(int roleID, int custompageId);
    }
}
