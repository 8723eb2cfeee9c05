/*
 * Reads and writes report definitions, plus the lists built around them: users, groups and roles
 * with permission rows on a report, and the menu security keys that reports are filed under. A
 * single report is projected straight from the Reports set into a ReportModel. The full lists come
 * from the GetAllReportDetails and GetAllMainSecurityKey stored procedures and are then filtered
 * and sorted in memory. Adds and updates go through the inherited AddNew and Update helpers, then
 * call SetLeadDefaultReport or SetSalesDefaultReport when the model asks to be a default. All
 * methods share the inherited dataContext, and most of them log a failure through ErrorLogHandling
 * before rethrowing it.
 */
#region Namespace

using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using System.Linq.Expressions;
using CalvoVio.ErrorHanddling;
using System.Data.Entity;
using System.Data.Entity.Validation;

#endregion

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Inherits dataContext and the AddNew, Update, Delete, GetBy and GetifAny helpers for the
    /// Report entity. The methods below use those helpers for single-report writes and lookups, and
    /// query dataContext directly for everything else.
    /// </summary>
    public class ReportRepository : BaseRepository<Report, CalvoVioDBContext>, IReportRepository
    {

        #region Get Report By Report Id
        /// <summary>
        /// Get Report By Report Id
        /// </summary>
        /// <param name="reportId"></param>
        /// <returns>return report model</returns>
        public ReportModel GetReportByReportID(int reportId)
        {
            // The Where, Select and FirstOrDefault run as one database query, and FirstOrDefault
            // returns null when no report has this id, so callers must check for null. The five
            // flags tested against null are turned to false: a stored null IsShowInLeadDetails
            // comes back as false and a stored true stays true. The other flags, such as
            // LeadDefaultReport, are copied as they come.
            try
            {
                // get Report
                var report = dataContext.Reports.Where(log => log.ReportID == reportId).Select(log => new ReportModel
                {
                    ReportID = log.ReportID,
                    ReportName = log.ReportName,
                    ReportURL = log.ReportURL,
                    SecurityKeyID = log.SecurityKeyID,
                    isActive = log.isActive,
                    CreatedUser = log.CreatedUser,
                    UpdatedUser = log.UpdatedUser,
                    CreatedAt = log.CreatedAt,
                    UpdatedAt = log.UpdatedAt,
                    IsShowInLeadDetails = log.IsShowInLeadDetails == null ? false : log.IsShowInLeadDetails, // Adding Is Show In Lead Details column on 19/08/2015
                    ExportReport = log.ExportReport == null ? false : log.ExportReport, // Adding Export Report column on 21/08/2015
                    RelationID = log.RelationID,
                    ExportVersion = log.ExportVersion,
                    IsShowInQuoteDetails = log.IsShowInQuoteDetails == null ? false : log.IsShowInQuoteDetails, //Adding Is Show In Quote Details column on 01/10/2015
                    LeadDefaultReport = log.LeadDefaultReport,
                    SalesDefaultReport = log.SalesDefaultReport,
                    IsScheduling = log.IsScheduling,
                    DirectExport = log.DirectExport,
                    ExportFileType = log.ExportFileType,
                    IsShowInPolicyDetails = log.IsShowInPolicyDetails == null ? false : log.IsShowInPolicyDetails,
                    IsPolicyExportReport = log.IsPolicyExportReport == null ? false : log.IsPolicyExportReport,
                }).FirstOrDefault();

                // A null result here means that no report matched reportId.
                return report;
            }
            catch (Exception ex)
            {
                // The error is logged with its stack trace and message before it is rethrown, so
                // the caller still sees the failure, and the log entry names this method.
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/GetReportByReportID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Report By Report ID");
                throw ex;
            }

        }
        #endregion

        #region Get All Report
        /// <summary>
        /// Get All Report
        /// </summary>
        /// <returns>return report model</returns>
        public IList<ReportModel> GetAllReport()
        {
            // SqlQuery runs the procedure, and the Where, Select and OrderBy that follow work in
            // memory on the rows it returns, so every row is fetched before any filtering.
            try
            {
                // Reports filed under security key 109 are left out here, and 109 is the one key
                // GetMainSecurityKeyForPortal returns. The sort uses the in-memory string
                // comparer, so a null RelationName sorts first: null, "Lead", "Policy". Unlike
                // GetReportByReportID, every flag is copied as it comes, so null flags stay null.
                List<ReportModel> listReport = dataContext.ReportwithSecurityNames.SqlQuery("dbo.GetAllReportDetails").Where(log => log.SecurityKeyID != 109).Select(log => new ReportModel
                {
                    ReportID = log.ReportID,
                    ReportName = log.ReportName,
                    ReportURL = log.ReportURL,
                    SecurityKeyName = log.SecurityKeyName,
                    SecurityKeyID = log.SecurityKeyID,
                    isActive = log.isActive,
                    CreatedUser = log.CreatedUser,
                    UpdatedUser = log.UpdatedUser,
                    CreatedAt = log.CreatedAt,
                    UpdatedAt = log.UpdatedAt,
                    ExportReport = log.ExportReport,
                    ExportVersion = log.ExportVersion,
                    RelationID = log.RelationID,
                    RelationName = log.RelationName,
                    IsShowInLeadDetails = log.IsShowInLeadDetails,
                    LeadDefaultReport = log.LeadDefaultReport,
                    SalesDefaultReport = log.SalesDefaultReport,
                    IsShowInQuoteDetails = log.IsShowInQuoteDetails,
                    IsScheduling = log.IsScheduling,
                    DirectExport = log.DirectExport,
                    ExportFileType = log.ExportFileType,
                    IsShowInPolicyDetails = log.IsShowInPolicyDetails,
                    IsPolicyExportReport = log.IsPolicyExportReport,
                }).OrderBy(r => r.RelationName).ToList(); // sorting by relation name on 01/09/15
                // The list is already materialised and sorted, so callers may enumerate it more
                // than once without running the procedure again.
                return listReport;
            }
            catch (Exception ex)
            {
                // Logged under the GetAllReport label and then rethrown.
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/GetAllReport", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Report");
                throw ex;
            }
        }
        #endregion

        #region Add new Report

        /// <summary>
        /// To add a new Report
        /// </summary>
        /// <param name="reportModel">Report</param>
        /// <returns>new report id, or 0 on validation error</returns>        
        public int AddNewReport(ReportModel reportModel)
        {
            // The entity is created outside the try block and filled field by field from the
            // model. UpdatedAt is never set on a new report, and SecurityKeyName and RelationName
            // are not copied, because they belong to the read models only.
            DAL.Entity.Report report = new DAL.Entity.Report();
            try
            {
                // Create a new Report object using the ReportModel object
                report.ReportID = reportModel.ReportID;
                // ReportName is copied as given; name uniqueness is checked by IsReportNameExists,
                // which callers run before this.
                report.ReportName = reportModel.ReportName;
                report.ReportURL = reportModel.ReportURL;
                report.SecurityKeyID = reportModel.SecurityKeyID;
                report.isActive = reportModel.isActive;
                report.CreatedUser = reportModel.CreatedUser;
                report.UpdatedUser = reportModel.UpdatedUser;
                // Creation time is stamped here with the local server clock from DateTime.Now, so
                // any CreatedAt sent in the model is ignored.
                report.CreatedAt = DateTime.Now;
                report.IsShowInLeadDetails = reportModel.IsShowInLeadDetails; // Adding Is Show In Lead Details column on 19/08/2015
                report.IsShowInQuoteDetails = reportModel.IsShowInQuoteDetails; //Adding Is Show In Quote Details column on 01/10/2015
                report.IsShowInPolicyDetails = reportModel.IsShowInPolicyDetails;
                report.ExportReport = reportModel.ExportReport; // Adding Export Report column on 21/08/2015
                report.IsPolicyExportReport = reportModel.IsPolicyExportReport;
                // ExportVersion and DirectExport are the only two fields here that are turned from
                // null to false, so a model with a null ExportVersion stores false. The other
                // flags are written exactly as the model holds them.
                report.ExportVersion = reportModel.ExportVersion == null ? false : reportModel.ExportVersion;
                report.DirectExport = reportModel.DirectExport == null ? false : reportModel.DirectExport;
                report.IsScheduling = reportModel.IsScheduling;
                report.RelationID = reportModel.RelationID;
                report.LeadDefaultReport = reportModel.LeadDefaultReport;
                report.SalesDefaultReport = reportModel.SalesDefaultReport;
                report.ExportFileType = reportModel.ExportFileType;
                //  create Report
                AddNew(report);

                // The default procedures run only after AddNew, so they receive the ReportID the
                // entity holds once it has been added, together with its SecurityKeyID. A
                // LeadDefaultReport of false or null makes no call.
                if (reportModel.LeadDefaultReport == true && reportModel.LeadDefaultReport != null)
                {
                    // @p0 and @p1 are bound by position to ReportID and SecurityKeyID, so the
                    // argument order must follow the procedure's parameter order.
                    dataContext.Database.ExecuteSqlCommand("dbo.SetLeadDefaultReport @p0, @p1", report.ReportID, report.SecurityKeyID);
                }

                // The lead and sales checks are separate, so a report marked as both runs both
                // procedures, lead first.
                if (reportModel.SalesDefaultReport == true && reportModel.SalesDefaultReport != null)
                {
                    dataContext.Database.ExecuteSqlCommand("dbo.SetSalesDefaultReport @p0, @p1", report.ReportID, report.SecurityKeyID);
                }
                // A validation failure returns 0 instead of this id.
                return report.ReportID;
            }
            catch (DbEntityValidationException e)
            {
                // Builds a readable log message when a DbEntityValidationException escapes the try
                // block. message is reassigned for each entity entry, so when several entries
                // fail, only the last entry's header and its property errors are kept.
                string message = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    // Each property error goes on its own line under the header, such as -
                    // Property: "ReportName", Error: followed by the validator's text.
                    foreach (var ve in eve.ValidationErrors)
                        message += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                }
                // Save error
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/AddNewReport", e.StackTrace.ToString(), e.Message.ToString(), message);
                // The validation failure is logged and reported as 0 instead of being thrown, so
                // callers must test the return value.
                return 0;

            }
            catch (Exception ex)
            {
                // Any other exception is rethrown without being logged here, unlike in the read
                // methods of this class.
                throw ex;
            }
        }
        #endregion

        #region Update Report

        /// <summary>
        /// To update a Report
        /// </summary>
        /// <param name="reportModel">Report</param>
        /// <returns>true/false</returns>        
        public bool UpdateReport(ReportModel reportModel)
        {
            // Loads the tracked report by id, overwrites its editable fields from the model and
            // saves it through Update. The result is true when the report was found, and false
            // when no report has the model's ReportID or validation failed.
            try
            {
                // Get Report 
                var reportobj = dataContext.Reports.FirstOrDefault(report => report.ReportID == reportModel.ReportID);

                // A missing report skips every write and both default procedures.
                if (reportobj != null)
                {
                    // CreatedUser and CreatedAt are never assigned here, so they keep the values
                    // stored when the report was created. UpdatedAt is restamped with local server
                    // time on each update. Writing ReportID back with the id it was found by
                    // leaves the key unchanged.
                    reportobj.ReportID = reportModel.ReportID;
                    reportobj.ReportName = reportModel.ReportName;
                    reportobj.ReportURL = reportModel.ReportURL;
                    reportobj.SecurityKeyID = reportModel.SecurityKeyID;
                    reportobj.isActive = reportModel.isActive;
                    reportobj.UpdatedUser = reportModel.UpdatedUser;
                    reportobj.UpdatedAt = DateTime.Now;
                    reportobj.IsShowInLeadDetails = reportModel.IsShowInLeadDetails; // Adding Is Show In Lead Details column on 19/08/2015
                    reportobj.IsShowInQuoteDetails = reportModel.IsShowInQuoteDetails; //Adding Is Show In Quote Details column on 01/10/2015
                    reportobj.IsShowInPolicyDetails = reportModel.IsShowInPolicyDetails;
                    reportobj.ExportReport = reportModel.ExportReport; // Adding Export Report column on 21/08/2015
                    reportobj.IsPolicyExportReport = reportModel.IsPolicyExportReport;
                    // As in AddNewReport, only ExportVersion and DirectExport are turned from null
                    // to false. IsShowInLeadDetails and the other flags are written as the model
                    // holds them.
                    reportobj.ExportVersion = reportModel.ExportVersion == null ? false : reportModel.ExportVersion;
                    reportobj.DirectExport = reportModel.DirectExport == null ? false : reportModel.DirectExport;
                    reportobj.IsScheduling = reportModel.IsScheduling;
                    reportobj.RelationID = reportModel.RelationID;
                    reportobj.LeadDefaultReport = reportModel.LeadDefaultReport;
                    reportobj.SalesDefaultReport = reportModel.SalesDefaultReport;
                    reportobj.ExportFileType = reportModel.ExportFileType;
                    //  Update Report
                    Update(reportobj);

                    // The procedures run after Update and take the stored entity's ReportID and
                    // SecurityKeyID. Clearing LeadDefaultReport to false or null writes the field
                    // but calls no procedure.
                    if (reportModel.LeadDefaultReport == true && reportModel.LeadDefaultReport != null)
                    {
                        dataContext.Database.ExecuteSqlCommand("dbo.SetLeadDefaultReport @p0, @p1", reportobj.ReportID, reportobj.SecurityKeyID);
                    }

                    if (reportModel.SalesDefaultReport == true && reportModel.SalesDefaultReport != null)
                    {
                        dataContext.Database.ExecuteSqlCommand("dbo.SetSalesDefaultReport @p0, @p1", reportobj.ReportID, reportobj.SecurityKeyID);
                    }
                    return true;
                }
                // Reached when no report has the model's ReportID, and nothing is written.
                return false;

            }
            catch (DbEntityValidationException e)
            {
                // The message is built the same way as in AddNewReport and logged under the
                // UpdateReport label.
                string message = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                        message += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                }
                // Save error
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/UpdateReport", e.StackTrace.ToString(), e.Message.ToString(), message);
                // Validation failures return false, the same value as a missing report, so false
                // alone does not say which of the two happened.
                return false;

            }
            catch (Exception ex)
            {
                // Other exceptions pass on to the caller without being logged here.
                throw ex;
            }
        }
        #endregion

        #region Delete Report
        /// <summary>
        /// To delete Report
        /// </summary>
        /// <param name="reportId"></param>
        /// <returns>true/false</returns>
        public bool DeleteReport(int reportId)
        {
            // GetBy finds the report by id and Delete removes it. False means nothing matched, so
            // deleting the same id twice gives true and then false.
            try
            {
                var dCReport = GetBy(r => r.ReportID == reportId);
                if (dCReport != null)
                {
                    Delete(dCReport);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/DeleteReport", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Report");
                throw ex;
            }

        }
        #endregion

        #region Is Report Name Exists Or Not
        /// <summary>
        /// Is Report Name Exists Or Not
        /// </summary>
        /// <param name="reportId"></param>
        /// <param name="reportName"></param>
        /// <returns>return True/False</returns>
        public bool IsReportNameExists(int reportId, string reportName)
        {
            // Returns true only when a different report already uses reportName, because the
            // report's own row is excluded by id. Saving report 5 under its current name "Sales"
            // gives false, while naming it "Sales" when report 8 has that name gives true. For a
            // new report, pass an id that no stored report has, so that every existing row is
            // compared.
            try
            {
                return GetifAny(r => r.ReportID != reportId && r.ReportName == reportName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/IsReportNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Report Name Exists Or Not");
                throw ex;
            }

        }
        #endregion

        #region Get All Main Security Key

        /// <summary>
        /// Get All Main Security Key
        /// </summary>
        /// <returns>return security key model</returns>
        public IList<SecurityKeyModel> GetAllMainSecurityKey()
        {
            // ToList runs the procedure and loads all of its rows, so the where clause, the
            // projection and the sort below all run in memory.
            try
            {
                // Only rows with Menu 1 are kept, and keys 109 and 197 are dropped. Those are the
                // keys that GetMainSecurityKeyForPortal and GetMainSecurityKeyForSynergy return on
                // their own, so the lists do not overlap on them.
                List<SecurityKeyModel> listSecurityModules = (from modules in dataContext.SecurityKey.SqlQuery("dbo.GetAllMainSecurityKey").ToList()
                                                              where modules.Menu == 1 && modules.SecurityKeyID != 109
                                                              && modules.SecurityKeyID != 197
                                                              select new SecurityKeyModel()
                                                              {
                                                                  // A null SecurityKeyParentID becomes 0, so callers
                                                                  // see 0 rather than null for a key with no parent.
                                                                  SecurityKeyName = modules.SecurityKeyName,
                                                                  SecurityKeyID = modules.SecurityKeyID,
                                                                  SecurityKeyParentID = modules.SecurityKeyParentID == null ? 0 : modules.SecurityKeyParentID,
                                                              }).OrderBy(r => r.SecurityKeyName).ToList();
                return listSecurityModules;
            }
            catch (Exception ex)
            {
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/GetAllMainSecurityKey", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Main Security Key");
                throw ex;
            }
        }
        #endregion

        #region Get User Assign To Report
        /// <summary>
        /// Get User Assign To Report
        /// </summary>
        /// <param name="reportID"></param>
        /// <returns>return user</returns>
        public IList<UserModel> GetUserAssignToReport(int reportID)
        {
            // Collects users with a SecuritySettingID 1 permission row on the report, then adds
            // users with a SecuritySettingID 2 row. The first set of UserIDs is loaded into memory
            // with ToList, and Contains on that local list is sent to SQL as an IN list. When the
            // report has no such rows, only the second set can contribute.
            try
            {
                // get report permission
                List<int?> reportPermissions = dataContext.ReportPemissions.Where(reportPermission => reportPermission.ReportID == reportID && reportPermission.SecuritySettingID == 1)
                    .Select(reportPermission => reportPermission.UserID).ToList<int?>();

                // get Users
                var userList = dataContext.Users.Where(users => reportPermissions.Contains(users.UserID)).Select(users => new UserModel()
                {
                    UserID = users.UserID,
                    UserName = users.UserName,
                    HashedPassword = users.HashedPassword,
                    PasswordSaltKey = users.PasswordSaltKey,
                    CreatedAt = users.CreatedAt,
                    UpdatedAt = users.UpdatedAt,
                    EmailAddress = users.EmailAddress,
                    DisplayName = users.DisplayName,
                    PasswordResetRequired = users.PasswordResetRequired,
                    isActive = users.isActive,
                    PreferLanguage = users.PreferLanguage,
                    ActivationDate = users.ActivationDate,
                    ActivationCode = users.ActivationCode,
                    IsDimensionUser = users.IsDimensionUser,
                });

                // The second set adds any user who has a permission row with SecuritySettingID 2
                // on this report. Union compares the projected
                // UserModel values, so a user found by both queries is listed once. Sorting
                // happens after the union, so the whole combined list is ordered by DisplayName.
                return userList.Union(
                    from users in dataContext.Users
                    join reportPermission in dataContext.ReportPemissions on users.UserID equals reportPermission.UserID
                    where reportPermission.SecuritySettingID == 2 && reportPermission.ReportID == reportID
                    select new UserModel()
                    {
                        // Both halves of the union must set the same UserModel members in the same
                        // order, because LINQ to Entities rejects a union whose two initializers
                        // differ. A field added to one projection must also be added to the other.
                        UserID = users.UserID,
                        UserName = users.UserName,
                        HashedPassword = users.HashedPassword,
                        PasswordSaltKey = users.PasswordSaltKey,
                        CreatedAt = users.CreatedAt,
                        UpdatedAt = users.UpdatedAt,
                        EmailAddress = users.EmailAddress,
                        DisplayName = users.DisplayName,
                        PasswordResetRequired = users.PasswordResetRequired,
                        isActive = users.isActive,
                        PreferLanguage = users.PreferLanguage,
                        ActivationDate = users.ActivationDate,
                        ActivationCode = users.ActivationCode,
                        IsDimensionUser = users.IsDimensionUser,
                    }).OrderBy(u => u.DisplayName).ToList(); // sorting by Display name on 01/09/15
            }
            catch (Exception ex)
            {
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/GetUserAssignToReport", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Assign To Report");
                throw ex;
            }
        }
        #endregion

        #region Get User Not Assign To Report
        /// <summary>
        /// Get User Not Assign To Report
        /// </summary>
        /// <param name="reportID"></param>
        /// <returns>return users</returns>
        public IList<UserModel> GetUserNotAssignToReport(int reportID)
        {
            // Here the permission query is left unmaterialised, unlike in GetUserAssignToReport,
            // so the exclusion runs in SQL as a subquery. For example, a user with a
            // SecuritySettingID 1 row is dropped and stays dropped, while a user with only a
            // SecuritySettingID 2 row is dropped and then added back.
            try
            {
                // Get Report Permission
                var reportPermissions = dataContext.ReportPemissions.Where(reportPermission => reportPermission.ReportID == reportID).Select(reportPermission => reportPermission.UserID);

                // Get Users
                var userList = dataContext.Users.Where(users => !reportPermissions.Contains(users.UserID)).Select(users => new UserModel()
                {
                    UserID = users.UserID,
                    UserName = users.UserName,
                    HashedPassword = users.HashedPassword,
                    PasswordSaltKey = users.PasswordSaltKey,
                    CreatedAt = users.CreatedAt,
                    UpdatedAt = users.UpdatedAt,
                    EmailAddress = users.EmailAddress,
                    DisplayName = users.DisplayName,
                    PasswordResetRequired = users.PasswordResetRequired,
                    isActive = users.isActive,
                    PreferLanguage = users.PreferLanguage,
                    ActivationDate = users.ActivationDate,
                    ActivationCode = users.ActivationCode,
                    IsDimensionUser = users.IsDimensionUser,
                });
                // The first set leaves out every user who has any permission row for this report.
                // The union then adds back every user with a SecuritySettingID 2 row on this
                // report. Such a user can appear here and also in GetUserAssignToReport.
                return userList.Union(
                    from users in dataContext.Users
                    join reportPermission in dataContext.ReportPemissions on users.UserID equals reportPermission.UserID
                    where reportPermission.SecuritySettingID == 2 && reportPermission.ReportID == reportID
                    select new UserModel()
                    {
                        // This initializer must keep matching the first one member for member, for
                        // the same union reason as in GetUserAssignToReport.
                        UserID = users.UserID,
                        UserName = users.UserName,
                        HashedPassword = users.HashedPassword,
                        PasswordSaltKey = users.PasswordSaltKey,
                        CreatedAt = users.CreatedAt,
                        UpdatedAt = users.UpdatedAt,
                        EmailAddress = users.EmailAddress,
                        DisplayName = users.DisplayName,
                        PasswordResetRequired = users.PasswordResetRequired,
                        isActive = users.isActive,
                        PreferLanguage = users.PreferLanguage,
                        ActivationDate = users.ActivationDate,
                        ActivationCode = users.ActivationCode,
                        IsDimensionUser = users.IsDimensionUser,
                    }).OrderBy(u => u.DisplayName).ToList();// sorting by Display name on 01/09/15

            }
            catch (Exception ex)
            {
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/GetUserNotAssignToReport", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Not Assign To Report");
                throw ex;
            }
        }
        #endregion

        #region Get Group Assign To Report
        /// <summary>
        /// Get Group Assign To Report
        /// </summary>
        /// <param name="reportID"></param>
        /// <returns>return group</returns>
        public IList<GroupModel> GetGroupAssignToReport(int reportID)
        {
            // Only SecuritySettingID 1 rows count here, and groups with a SecuritySettingID 2 row
            // are not added, unlike in the user list. Such a group therefore appears only in
            // GetGroupNotAssignToReport. The GroupIDs are loaded first and matched through
            // Contains, and the sort by GroupName runs in the database before ToList.
            try
            {
                // Get report permission
                var reportPermissions = dataContext.ReportPemissions.Where(reportPermission => reportPermission.ReportID == reportID && reportPermission.SecuritySettingID == 1)
                   .Select(reportPermission => reportPermission.GroupID).ToList<int?>();

                // Get Groups
                var groupList = dataContext.Groups.Where(groups => reportPermissions.Contains(groups.GroupID)).Select(groups => new GroupModel()
                {
                    GroupID = groups.GroupID,
                    GroupName = groups.GroupName,
                    CreatedUser = groups.CreatedUser,
                    UpdatedUser = groups.UpdatedUser,
                    CreatedAt = groups.CreatedAt,
                    UpdatedAt = groups.UpdatedAt,
                    IsDimensionsGroup = groups.IsDimensionsGroup
                }).OrderBy(g => g.GroupName).ToList();// sorting by group name on 01/09/15


                return groupList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/GetGroupAssignToReport", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Group Assign To Report");
                throw ex;
            }
        }
        #endregion

        #region Get Group Not Assign To Report
        /// <summary>
        /// Get Group Not Assign To Report
        /// </summary>
        /// <param name="reportID"></param>
        /// <returns>return groups</returns>
        public IList<GroupModel> GetGroupNotAssignToReport(int reportID)
        {
            // Loads the GroupIDs of every permission row on the report into memory, whatever their
            // SecuritySettingID, and the first set keeps the groups not in that list. When the
            // report has no permission rows, every group is kept.
            try
            {
                // Get Report Permission
                var reportPermissions = dataContext.ReportPemissions.Where(reportPermission => reportPermission.ReportID == reportID)
                    .Select(reportPermission => reportPermission.GroupID).ToList<int?>();

                // Get Groups
                var groupList = dataContext.Groups.Where(groups => !reportPermissions.Contains(groups.GroupID)).Select(groups => new GroupModel()
                {
                    GroupID = groups.GroupID,
                    GroupName = groups.GroupName,
                    CreatedUser = groups.CreatedUser,
                    UpdatedUser = groups.UpdatedUser,
                    CreatedAt = groups.CreatedAt,
                    UpdatedAt = groups.UpdatedAt,
                    IsDimensionsGroup = groups.IsDimensionsGroup
                });

                // As with users, groups holding a SecuritySettingID 2 row on this report are added
                // back after the exclusion.
                return groupList.Union(
                    from groups in dataContext.Groups
                    join reportPermission in dataContext.ReportPemissions on groups.GroupID equals reportPermission.GroupID
                    where reportPermission.SecuritySettingID == 2 && reportPermission.ReportID == reportID
                    select new GroupModel()
                    {
                        // Must set the same GroupModel members in the same order as the first
                        // projection for the union to translate. The union also removes duplicate
                        // rows, so a group with two SecuritySettingID 2 rows on this report is
                        // listed once.
                        GroupID = groups.GroupID,
                        GroupName = groups.GroupName,
                        CreatedUser = groups.CreatedUser,
                        UpdatedUser = groups.UpdatedUser,
                        CreatedAt = groups.CreatedAt,
                        UpdatedAt = groups.UpdatedAt,
                        IsDimensionsGroup = groups.IsDimensionsGroup
                    }).OrderBy(g => g.GroupName).ToList();// sorting by group name on 01/09/15

            }
            catch (Exception ex)
            {
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/GetGroupNotAssignToReport", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Group Not Assign To Report");
                throw ex;
            }
        }
        #endregion

        #region Get Role Assign To Report
        /// <summary>
        /// Get Role Assign To Report
        /// </summary>
        /// <param name="reportID"></param>
        /// <returns>return role</returns>
        public IList<RoleModel> GetRoleAssignToReport(int reportID)
        {
            // As with groups, only SecuritySettingID 1 rows count, and roles with a
            // SecuritySettingID 2 row are not added here, which differs from
            // GetUserAssignToReport. A report with no such rows yields an empty list.
            try
            {
                // Get report permission
                var reportPermissions = dataContext.ReportPemissions.Where(reportPermission => reportPermission.ReportID == reportID && reportPermission.SecuritySettingID == 1)
                    .Select(reportPermission => reportPermission.RoleID).ToList<int?>();

                // Get Role
                var roles = dataContext.Roles.Where(role => reportPermissions.Contains(role.RoleID)).Select(role => new RoleModel()
                {
                    RoleID = role.RoleID,
                    RoleName = role.RoleName,
                    CreatedUser = role.CreatedUser,
                    UpdatedUser = role.UpdatedUser,
                    CreatedAt = role.CreatedAt,
                    UpdatedAt = role.UpdatedAt,
                    IsDimensionsRole = role.IsDimensionsRole
                }).OrderBy(r => r.RoleName).ToList();// sorting by role name on 01/09/15


                return roles;
            }
            catch (Exception ex)
            {
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/GetRoleAssignToReport", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Role Assign To Report");
                throw ex;
            }
        }
        #endregion

        #region Get Role Not Assign To Report
        /// <summary>
        /// Get Role Not Assign To Report
        /// </summary>
        /// <param name="reportID"></param>
        /// <returns>return roles</returns>
        public IList<RoleModel> GetRoleNotAssignToReport(int reportID)
        {
            // If the report has no permission rows at all, the loaded list is empty, so every role
            // passes the exclusion, and the whole result is sorted by RoleName after the union.
            try
            {
                // Get report permission
                var reportPermissions = dataContext.ReportPemissions.Where(reportPermission => reportPermission.ReportID == reportID)
                    .Select(reportPermission => reportPermission.RoleID).ToList<int?>();

                // Get Roles
                var roles = dataContext.Roles.Where(role => !reportPermissions.Contains(role.RoleID)).Select(role => new RoleModel()
                {
                    RoleID = role.RoleID,
                    RoleName = role.RoleName,
                    CreatedUser = role.CreatedUser,
                    UpdatedUser = role.UpdatedUser,
                    CreatedAt = role.CreatedAt,
                    UpdatedAt = role.UpdatedAt,
                    IsDimensionsRole = role.IsDimensionsRole
                });

                // Roles with a SecuritySettingID 2 row on this report are added back after the
                // exclusion.
                return roles.Union(
                    from role in dataContext.Roles
                    join reportPermission in dataContext.ReportPemissions on role.RoleID equals reportPermission.RoleID
                    where reportPermission.SecuritySettingID == 2 && reportPermission.ReportID == reportID
                    select new RoleModel()
                    {
                        // Keep this projection matching the first one member for member, so that
                        // the union stays translatable and duplicate rows collapse into one.
                        RoleID = role.RoleID,
                        RoleName = role.RoleName,
                        CreatedUser = role.CreatedUser,
                        UpdatedUser = role.UpdatedUser,
                        CreatedAt = role.CreatedAt,
                        UpdatedAt = role.UpdatedAt,
                        IsDimensionsRole = role.IsDimensionsRole
                    }).OrderBy(r => r.RoleName).ToList(); // sorting by role name on 01/09/15

            }
            catch (Exception ex)
            {
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/GetRoleNotAssignToReport", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Role Not Assign To Report");
                throw ex;
            }
        }
        #endregion

        #region Is Report Detail Exist
        /// <summary>
        /// IsReportDetailExist
        /// </summary>
        /// <param name="reportID"></param>
        /// <returns>return True/False</returns>
        public bool IsReportDetailExist(int reportID)
        {
            // True when the report has at least one permission row, whatever its
            // SecuritySettingID. ToList brings every matching row into memory before it counts
            // them.
            try
            {
                var obj = dataContext.ReportPemissions.Where(r => r.ReportID == reportID).ToList();
                if (obj.Count() > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/IsReportDetailExist", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsReportDetailExist");
                throw ex;
            }

        }
        #endregion

        #region Get All Main Security Key For Flex
        /// <summary>
        /// Get All Main Security Key For Flex
        /// </summary>
        /// <returns>return security key model</returns>
        public IList<SecurityKeyModel> GetAllMainSecurityKeyForFlex()
        {
            // Filters the GetAllMainSecurityKey rows in memory, as GetAllMainSecurityKey does, but
            // with a longer exclusion list: keys 7, 15, 109, 127, 197 and 208. Of these, 109, 197
            // and 208 are the keys that GetMainSecurityKeyForPortal, GetMainSecurityKeyForSynergy
            // and GetMainSecurityKeyForSynergyPortal return. Unlike GetAllMainSecurityKey, 208 is
            // also left out here.
            try
            {
                List<SecurityKeyModel> listSecurityModules = (from modules in dataContext.SecurityKey.SqlQuery("dbo.GetAllMainSecurityKey").ToList()
                                                              where modules.Menu == 1 && modules.SecurityKeyID != 7
                                                              && modules.SecurityKeyID != 15 && modules.SecurityKeyID != 109
                                                              && modules.SecurityKeyID != 127 && modules.SecurityKeyID != 197 && modules.SecurityKeyID != 208
                                                              select new SecurityKeyModel()
                                                              {
                                                                  // A null parent id becomes 0, the same as in
                                                                  // GetAllMainSecurityKey.
                                                                  SecurityKeyName = modules.SecurityKeyName,
                                                                  SecurityKeyID = modules.SecurityKeyID,
                                                                  SecurityKeyParentID = modules.SecurityKeyParentID == null ? 0 : modules.SecurityKeyParentID,
                                                              }).OrderBy(f => f.SecurityKeyName).ToList();// Sorting by Security key name on 01/09/15 
                return listSecurityModules;
            }
            catch (Exception ex)
            {
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/GetAllMainSecurityKeyForFlex", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Main Security Key");
                throw ex;
            }
        }
        #endregion

        #region Get main Security Key For Portal
        /// <summary>
        /// GetMainSecurityKeyForPortal
        /// </summary>
        /// <returns>return security key model</returns>
        public IList<SecurityKeyModel> GetMainSecurityKeyForPortal()
        {
            // Runs the full procedure and keeps only the Menu 1 rows with key 109. The list is
            // empty when the procedure returns no such row, and the sort only matters if several
            // match.
            try
            {

                List<SecurityKeyModel> listSecurityModules = (from modules in dataContext.SecurityKey.SqlQuery("dbo.GetAllMainSecurityKey").ToList()
                                                              where modules.Menu == 1 && modules.SecurityKeyID == 109
                                                              select new SecurityKeyModel()
                                                              {
                                                                  SecurityKeyName = modules.SecurityKeyName,
                                                                  SecurityKeyID = modules.SecurityKeyID,
                                                                  SecurityKeyParentID = modules.SecurityKeyParentID == null ? 0 : modules.SecurityKeyParentID,
                                                              }).OrderBy(p => p.SecurityKeyName).ToList();// Sorting by Security key name on 01/09/15 

                return listSecurityModules;
            }
            catch (Exception ex)
            {
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/GetMainSecurityKeyForPortal", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Main Security Key For Portal");
                throw ex;
            }
        }
        #endregion

        #region Get All Portal Report
        /// <summary>
        /// GetAllPortalReport
        /// </summary>
        /// <param name="securitykeyId"></param>
        /// <returns>return report model</returns>
        public IList<ReportModel> GetAllPortalReport(int securitykeyId)
        {
            // Unlike GetAllReport, key 109 is not excluded here: the in-memory filter keeps rows
            // for exactly securitykeyId, so passing 109 returns that key's reports.
            try
            {
                // IsShowInLeadDetails, IsShowInQuoteDetails and IsShowInPolicyDetails are not
                // copied, so those ReportModel members keep their defaults. The list is sorted by
                // ReportName, not by RelationName as in GetAllReport.
                List<ReportModel> listReport = dataContext.ReportwithSecurityNames.SqlQuery("dbo.GetAllReportDetails").Where(log => log.SecurityKeyID == securitykeyId).Select(log => new ReportModel
                {
                    ReportID = log.ReportID,
                    ReportName = log.ReportName,
                    ReportURL = log.ReportURL,
                    SecurityKeyName = log.SecurityKeyName,
                    SecurityKeyID = log.SecurityKeyID,
                    isActive = log.isActive,
                    CreatedUser = log.CreatedUser,
                    UpdatedUser = log.UpdatedUser,
                    CreatedAt = log.CreatedAt,
                    UpdatedAt = log.UpdatedAt,
                    ExportReport = log.ExportReport,
                    ExportVersion = log.ExportVersion,
                    RelationID = log.RelationID,
                    RelationName = log.RelationName,
                    LeadDefaultReport = log.LeadDefaultReport,
                    SalesDefaultReport = log.SalesDefaultReport,
                    IsScheduling = log.IsScheduling,
                    DirectExport = log.DirectExport,
                    ExportFileType = log.ExportFileType,
                    IsPolicyExportReport = log.IsPolicyExportReport,

                }).OrderBy(p => p.ReportName).ToList(); // sorting by report name on 01/09/15

                return listReport;
            }
            catch (Exception ex)
            {
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/GetAllPortalReport", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Report");
                throw ex;
            }
        }
        #endregion

        #region Get All Policy Report
        /// <summary>
        /// GetAllPolicyReport
        /// </summary>
        /// <param name="securitykeyId"></param>
        /// <returns>return report model</returns>
        public IList<ReportModel> GetAllPolicyReport(int securitykeyId)
        {
            // Produces the same list as GetAllPortalReport for the same securitykeyId: the same
            // procedure, the same filter, the same copied members and the same ReportName sort.
            try
            {
                // Like GetAllPortalReport, the three IsShowIn flags are left at their ReportModel
                // defaults, and the filter runs in memory after every row is returned.
                List<ReportModel> listReport = dataContext.ReportwithSecurityNames.SqlQuery("dbo.GetAllReportDetails").Where(log => log.SecurityKeyID == securitykeyId).Select(log => new ReportModel
                {
                    ReportID = log.ReportID,
                    ReportName = log.ReportName,
                    ReportURL = log.ReportURL,
                    SecurityKeyName = log.SecurityKeyName,
                    SecurityKeyID = log.SecurityKeyID,
                    isActive = log.isActive,
                    CreatedUser = log.CreatedUser,
                    UpdatedUser = log.UpdatedUser,
                    CreatedAt = log.CreatedAt,
                    UpdatedAt = log.UpdatedAt,
                    ExportReport = log.ExportReport,
                    ExportVersion = log.ExportVersion,
                    RelationID = log.RelationID,
                    RelationName = log.RelationName,
                    LeadDefaultReport = log.LeadDefaultReport,
                    SalesDefaultReport = log.SalesDefaultReport,
                    IsScheduling = log.IsScheduling,
                    DirectExport = log.DirectExport,
                    ExportFileType = log.ExportFileType,
                    IsPolicyExportReport = log.IsPolicyExportReport
                }).OrderBy(p => p.ReportName).ToList(); // sorting by report name on 01/09/15

                return listReport;
            }
            catch (Exception ex)
            {
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/GetAllPortalReport", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Report");
                throw ex;
            }
        }
        #endregion

        #region Get All Main Security Key For Synergy

        /// <summary>
        /// Get All Main Security Key For Synergy
        /// </summary>
        /// <returns>return security key model</returns>
        public IList<SecurityKeyModel> GetMainSecurityKeyForSynergy()
        {
            // Keeps only the Menu 1 rows with key 197 from the procedure. GetAllMainSecurityKey
            // and GetAllMainSecurityKeyForFlex both leave this key out.
            try
            {

                // The projection and the null-to-0 parent rule match the other security key
                // methods, so callers can handle every list the same way.
                List<SecurityKeyModel> listSecurityModules = (from modules in dataContext.SecurityKey.SqlQuery("dbo.GetAllMainSecurityKey").ToList()
                                                              where modules.Menu == 1 && modules.SecurityKeyID == 197
                                                              select new SecurityKeyModel()
                                                              {
                                                                  SecurityKeyName = modules.SecurityKeyName,
                                                                  SecurityKeyID = modules.SecurityKeyID,
                                                                  SecurityKeyParentID = modules.SecurityKeyParentID == null ? 0 : modules.SecurityKeyParentID,
                                                              }).OrderBy(p => p.SecurityKeyName).ToList();// Sorting by Security key name on 01/09/15 

                return listSecurityModules;
            }
            catch (Exception ex)
            {
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/GetMainSecurityKeyForSynergy", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetMainSecurityKeyForSynergy");
                throw ex;
            }
        }
        #endregion

        #region Get All Main Security Key For Synergy Portal

        /// <summary>
        /// Get All Main Security Key For Synergy Portal
        /// </summary>
        /// <returns>return security key model</returns>
        public IList<SecurityKeyModel> GetMainSecurityKeyForSynergyPortal()
        {
            // Keeps only the Menu 1 rows with key 208. GetAllMainSecurityKeyForFlex leaves this
            // key out, while GetAllMainSecurityKey still lists it.
            try
            {

                List<SecurityKeyModel> listSecurityModules = (from modules in dataContext.SecurityKey.SqlQuery("dbo.GetAllMainSecurityKey").ToList()
                                                              where modules.Menu == 1 && modules.SecurityKeyID == 208
                                                              select new SecurityKeyModel()
                                                              {
                                                                  SecurityKeyName = modules.SecurityKeyName,
                                                                  SecurityKeyID = modules.SecurityKeyID,
                                                                  SecurityKeyParentID = modules.SecurityKeyParentID == null ? 0 : modules.SecurityKeyParentID,
                                                              }).OrderBy(p => p.SecurityKeyName).ToList();// Sorting by Security key name on 01/09/15 

                // The list is empty when the procedure returns no Menu 1 row with key 208.
                return listSecurityModules;
            }
            catch (Exception ex)
            {
                ErrorLogHandling clxErrorLogHandling = new ErrorLogHandling();
                clxErrorLogHandling.SaveError(string.Empty, "System", "ReportRepository/GetMainSecurityKeyForSynergy", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetMainSecurityKeyForSynergy");
                throw ex;
            }
        }
        #endregion	
    }
}
