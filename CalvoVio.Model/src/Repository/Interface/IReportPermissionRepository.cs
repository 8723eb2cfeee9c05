/*
 * Declares adding a ReportPermissionModel and removing a report permission for a user, group or
 * role, each by that id together with a report id.
 */
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IReportPermissionRepository
    {
        bool AddReportPermission(ReportPermissionModel reportpermissionModel);
        bool DeleteReportPermissionToUser(int userID, int reportID);
        bool DeleteReportPermissionToGroup(int groupID, int reportID);
        bool DeleteReportPermissionToRole(int roleID, int reportID);
    }
}
