/*
 * Creates, updates and deletes report permission grants, where each grant links one report to a
 * user, a group or a role, along with a security setting. Every method first looks up a matching
 * grant through the shared dataContext. It then hands the entity to the inherited Delete, Update
 * or AddNew. Every catch block rethrows, so callers still see the failure. The delete paths and
 * the validation path also write the error through ErrorLogHandling before rethrowing.
 */
using System;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using System.Data.Entity.Validation;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Delete, Update, AddNew and dataContext come from BaseRepository, keyed on the
    /// ReportPermission entity and CalvoVioDBContext.
    /// </summary>
    public class ReportPermissionRepository : BaseRepository<ReportPermission, CalvoVioDBContext>, IReportPermissionRepository
    {
        #region Delete Report Permission To User
        /// <summary>
        /// Delete Report Permission To User
        /// </summary>
        public bool DeleteReportPermissionToUser(int userID, int reportID)
        {
            try
            {
                // Stays false when nothing matches, so the caller can tell "no such grant" apart
                // from "deleted".
                bool returnValue = false;
                // FirstOrDefault takes a single row, so one call removes at most one grant for
                // this user and report pair.
                var reportPermission = dataContext.ReportPemissions.Where(rp => rp.UserID == userID && rp.ReportID == reportID).FirstOrDefault();

                if (reportPermission != null)
                {
                    Delete(reportPermission);
                    returnValue = true;
                }

                return returnValue;
            }
            catch (Exception exceptionHandle)
            {
                ErrorLogHandling objLog = new ErrorLogHandling();
                // The first two arguments are a fixed empty string and "System", and the third
                // names this method, so log entries can be traced back here.
                objLog.SaveError("", "System", "ReportPermissionRepository/DeleteReportPermissionToUser",
                    exceptionHandle.StackTrace.ToString(), exceptionHandle.Message.ToString(), "Error generating at Delete Report Permission To User");
                // Rethrowing after logging keeps the failure visible to the caller instead of
                // turning it into a false return.
                throw exceptionHandle;
            }
        }
        #endregion

        #region Delete Report Permission To User Group
        /// <summary>
        /// Delete Report Permission To User Group
        /// </summary>
        public bool DeleteReportPermissionToGroup(int groupID, int reportID)
        {
            try
            {
                bool returnValue = false;
                // Same pattern as the user delete, but matched on GroupID. A grant for the same
                // report held by a user or role is left untouched.
                var reportPermission = dataContext.ReportPemissions.Where(rp => rp.GroupID == groupID && rp.ReportID == reportID).FirstOrDefault();

                if (reportPermission != null)
                {
                    Delete(reportPermission);
                    returnValue = true;
                }

                return returnValue;
            }
            catch (Exception exceptionHandle)
            {
                ErrorLogHandling objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "ReportPermissionRepository/DeleteReportPermissionToGroup",
                    exceptionHandle.StackTrace.ToString(), exceptionHandle.Message.ToString(), "Error generating at Delete Report Permission To Group");
                throw exceptionHandle;
            }
        }
        #endregion

       
        #region Delete Report Permission To Role
        /// <summary>
        /// Delete Report Permission To User Role
        /// </summary>
        public bool DeleteReportPermissionToRole(int roleID, int reportID)
        {
            try
            {
                bool returnValue = false;
                // Matched on RoleID and ReportID only. For example, roleID 4 and reportID 9
                // removes only the role-4 grant on report 9.
                var reportPermission = dataContext.ReportPemissions.Where(rp => rp.RoleID == roleID && rp.ReportID == reportID).FirstOrDefault();

                if (reportPermission != null)
                {
                    Delete(reportPermission);
                    returnValue = true;
                }

                return returnValue;
            }
            catch (Exception exceptionHandle)
            {
                ErrorLogHandling objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "ReportPermissionRepository/DeleteReportPermissionToRole",
                    exceptionHandle.StackTrace.ToString(), exceptionHandle.Message.ToString(), "Error generating at Delete Report Permission To Role");
                throw exceptionHandle;
            }
        }
        #endregion
               
        #region Add Report Permission
        /// <summary>
        /// Add Report Permission
        /// </summary>
        public bool AddReportPermission(ReportPermissionModel reportpermissionModel)
        {
            try
            {
                // All three lookups run whatever IDs the model carries. When a model ID is null,
                // that lookup compares against null, so its result is only used behind the
                // matching "!= null" check below.
                var existingUserReportpermission = dataContext.ReportPemissions.Where(rp => rp.ReportID == reportpermissionModel.ReportID && rp.UserID == reportpermissionModel.UserID).FirstOrDefault();
                var existingGroupReportpermission = dataContext.ReportPemissions.Where(rp => rp.ReportID == reportpermissionModel.ReportID && rp.GroupID == reportpermissionModel.GroupID).FirstOrDefault();
                var existingRoleReportpermission = dataContext.ReportPemissions.Where(rp => rp.ReportID == reportpermissionModel.ReportID && rp.RoleID == reportpermissionModel.RoleID).FirstOrDefault();

                // User, group and role are checked in that order, and only the first one that
                // matches is updated. So a model carrying both a UserID and a GroupID never
                // touches the group grant when a user grant already exists.
                if (existingUserReportpermission != null && reportpermissionModel.UserID != null)
                {
                    // An existing grant takes the model's SecuritySettingID, as the insert path
                    // does.
                    existingUserReportpermission.SecuritySettingID = reportpermissionModel.SecuritySettingID;
                    Update(existingUserReportpermission);
                }
                else if (existingGroupReportpermission != null && reportpermissionModel.GroupID != null)
                {
                    existingGroupReportpermission.SecuritySettingID = reportpermissionModel.SecuritySettingID;
                    Update(existingGroupReportpermission);
                }
                else if (existingRoleReportpermission != null && reportpermissionModel.RoleID != null)
                {
                    existingRoleReportpermission.SecuritySettingID = reportpermissionModel.SecuritySettingID;
                    Update(existingRoleReportpermission);
                }
                else
                {
                    // Reached when no grant for the model's non-null ID already exists on this
                    // report. The new row copies all three IDs from the model as given.
                    ReportPermission reportpermission = new ReportPermission();
                    reportpermission.ReportID = reportpermissionModel.ReportID;
                    reportpermission.UserID = reportpermissionModel.UserID;
                    reportpermission.SecuritySettingID = reportpermissionModel.SecuritySettingID;
                    reportpermission.GroupID = reportpermissionModel.GroupID;
                    reportpermission.RoleID = reportpermissionModel.RoleID;
                    // Both timestamps take the same local clock time on insert. The update
                    // branches above change only SecuritySettingID and leave these fields as they
                    // were.
                    reportpermission.CreatedAt = DateTime.Now;
                    reportpermission.UpdatedAt = DateTime.Now;
                    AddNew(reportpermission);
                }
                // True is returned for both update and insert. A failure reaches the caller only
                // as an exception.
                return true;
            }

            catch (DbEntityValidationException dbEx)
            {
                string returnValue = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // Builds a message such as: Entity of type "ReportPermission" in state "Added"
                    // has the following validation errors. One line per failing property is then
                    // appended below it.
                    returnValue = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        returnValue += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling objLog = new ErrorLogHandling();
                // The built validation text goes in the last argument, so the log shows which
                // properties failed, not just the generic exception message.
                objLog.SaveError("", "System", "ReportPermissionRepository/AddReportPermission",
                    dbEx.StackTrace.ToString(), dbEx.Message.ToString(), returnValue);
                throw dbEx;
            }
            catch (Exception exceptionHandle)
            {
                // Other exceptions are rethrown without the logging that the delete methods do, so
                // only validation failures from this method reach the error log.
                throw exceptionHandle;
            }
        }
        #endregion
    }
}
