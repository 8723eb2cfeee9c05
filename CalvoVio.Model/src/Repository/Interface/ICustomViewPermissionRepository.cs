/*
 * Contract granting custom views to users, groups or roles: add returns a bool, and each of three
 * removals, keyed by grantee id and view id, returns nothing.
 */
using CalvoVio.Model.DTO;
namespace CalvoVio.Model.Repository.Interface
{
    public interface ICustomViewPermissionRepository
    {
        bool AddCustomViewPermission(CustomViewPermissionModel customviewpermissionModel);
        void DeleteCustomViewPermissionToUser(int userID, int customviewId);
        void DeleteCustomViewPermissionToGroup(int groupID, int customviewId);
        void DeleteCustomViewPermissionToRole(int roleID, int customviewId);
    }
}
