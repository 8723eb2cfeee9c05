/*
 * Contract granting custom tables to users, groups and roles: one add method takes a permission
 * model, three deletes each take a grantee id and table id, and for each grantee kind a pair of
 * lookups returns those assigned and those not assigned.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;
namespace CalvoVio.Model.Repository.Interface
{
    public interface ICustomTablePermissionRepository
    {
        bool AddCustomTablePermission(CustomTablePermissionModel customTablePermissionModel);
        bool DeleteCustomTablePermissionToUser(int userID, int CustomTableID);
        bool DeleteCustomTablePermissionToGroup(int groupID, int CustomTableID);
        bool DeleteCustomTablePermissionToRole(int roleID, int CustomTableID);
        IList<UserModel> GetUserAssignToCustomTable(int CustomTableID);
        IList<UserModel> GetUserNotAssignToCustomTable(int CustomTableID);
        IList<GroupModel> GetGroupAssignToCustomTable(int CustomTableID);
        IList<GroupModel> GetGroupNotAssignToCustomTable(int CustomTableID);
        IList<RoleModel> GetRoleAssignToCustomTable(int CustomTableID);
        IList<RoleModel> GetRoleNotAssignToCustomTable(int CustomTableID);
    }
}
