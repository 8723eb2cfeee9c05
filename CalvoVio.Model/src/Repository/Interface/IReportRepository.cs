/*
 * Declares report CRUD and a name check. It also has lists of security keys for several areas, and
 * portal and policy report lists filtered by security key id.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IReportRepository
    {
        ReportModel GetReportByReportID(int reportId);
        IList<ReportModel> GetAllReport();
        int AddNewReport(ReportModel reportModel);
        bool UpdateReport(ReportModel reportModel);
        bool DeleteReport(int reportId);
        bool IsReportNameExists(int reportId, string reportName);
        IList<SecurityKeyModel> GetAllMainSecurityKey();
        /// <summary>
        /// The six methods from here pair up for user, group and role: each pair has one list of
        /// those assigned to the report id and one list of those not assigned to it.
        /// </summary>
        IList<UserModel> GetUserAssignToReport(int reportID);
        IList<UserModel> GetUserNotAssignToReport(int reportID);
        IList<GroupModel> GetGroupAssignToReport(int reportID);
        IList<GroupModel> GetGroupNotAssignToReport(int reportID);
        IList<RoleModel> GetRoleAssignToReport(int reportID);
        IList<RoleModel> GetRoleNotAssignToReport(int reportID);
        bool IsReportDetailExist(int reportID);
        IList<SecurityKeyModel> GetAllMainSecurityKeyForFlex();
        IList<SecurityKeyModel> GetMainSecurityKeyForPortal();
        IList<ReportModel> GetAllPortalReport(int securitykeyId);
        IList<ReportModel> GetAllPolicyReport(int securitykeyId);
        IList<SecurityKeyModel> GetMainSecurityKeyForSynergy();
        IList<SecurityKeyModel> GetMainSecurityKeyForSynergyPortal();
    }
}
