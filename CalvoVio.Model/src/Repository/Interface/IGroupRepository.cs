/*
 * Declares the data-access contract for GroupModel records: reads, add, update, delete, a name
 * check, per-user assigned and unassigned lists, and two updates of the allow setting.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;

    public interface IGroupRepository
    {
        GroupModel GetGroupByGroupID(int groupId);
        IList<GroupModel> GetAllGroup();
        /// <summary>
        /// Assigned and unassigned groups come from two separate calls with the same user id
        /// argument.
        /// </summary>
        IList<GroupModel> GetUserAssignGroup(int userID);
        IList<GroupModel> GetUserNotAssignGroup(int userID);
        int AddNewGroup(GroupModel groupModel);
        bool UpdateGroup(GroupModel groupModel);
        bool DeleteGroup(int groupId);
        bool IsGroupExists(int groupId, string groupName);
        /// <summary>
        /// This update takes a whole list, while UpdateAllowGroupIsTrue takes a single model; both
        /// report a bool.
        /// </summary>
        bool UpdateAllowGroup(IList<GroupModel> groupModel);
        bool UpdateAllowGroupIsTrue(GroupModel groupModel);
    }
}
