/*
 * Declares adding a role to a user from a model, removing one by role and user ids, and listing a
 * user's roles.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IUserRoleRepository
    {
        bool AddUserRole(UserRoleModel userRoleModel);
        bool DeleteUserRole(int roleID,int userID);
        IList<UserRoleModel> GetAllUserRoleByUserID(int userId);
    }
}
