/*
 * Contract for granting an assignment to users, groups and roles. One add method takes a
 * permission model, while removal is split into three methods, each taking the grantee's id and
 * the assignment id. For each grantee kind a pair of lookups returns those assigned and those not
 * assigned, the two sides of an assign or unassign choice.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IAssignmentPermissionRepository
    {
        bool AddAssignmentPermission(AssignmentPermissionModel assignmentpermissionModel);
        bool DeleteAssignmentPermissionToUser(int userID, int AssignmentID);
        bool DeleteAssignmentPermissionToGroup(int groupID, int AssignmentID);
        bool DeleteAssignmentPermissionToRole(int roleID, int AssignmentID);
        IList<UserModel> GetUserAssignToSynergyPortalAssignment(int AssignmentID);
        IList<UserModel> GetUserNotAssignToSynergyPortalAssignment(int AssignmentID);
        IList<GroupModel> GetGroupAssignToSynergyPortalAssignment(int AssignmentID);
        IList<GroupModel> GetGroupNotAssignToSynergyPortalAssignment(int AssignmentID);
        IList<RoleModel> GetRoleAssignToSynergyPortalAssignment(int AssignmentID);
        IList<RoleModel> GetRoleNotAssignToSynergyPortalAssignment(int AssignmentID);
    }
}
