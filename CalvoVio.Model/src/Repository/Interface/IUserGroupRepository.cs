/*
 * Declares adding a user to a group from a model and removing one by group and user ids.
 */
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IUserGroupRepository
    {
        bool AddUserGroup(UserGroupModel userGroupModel);
        bool DeleteUserGroup(int groupID,int userID); 
    }
}
