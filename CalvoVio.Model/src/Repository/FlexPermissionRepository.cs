/*
 * Maintains FlexPermission rows that tie a FlexID to a user, group or role together with a
 * SecuritySettingID. AddFlexPermission either changes the SecuritySettingID of an existing row or
 * inserts a new one, using the base repository's Update and AddNew on the shared dataContext. The
 * three delete methods find one row by holder and FlexID and hand it to Delete, returning false
 * when nothing matches. Errors are logged through ErrorLogHandling and rethrown, except
 * non-validation errors in AddFlexPermission, which are rethrown without a log entry.
 */
#region using

using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

#endregion using

namespace CalvoVio.Model.Repository
{
    public class FlexPermissionRepository : BaseRepository<CalvoVio.DAL.Entity.FlexPermission, CalvoVioDBContext>, CalvoVio.Model.Repository.Interface.IFlexPermissionRepository
    {
        /// <summary>
        /// Add Flex Permission
        /// </summary>
        /// <param name="flexpermissionModel"></param>
        /// <returns></returns>
        public bool AddFlexPermission(FlexPermissionModel flexpermissionModel)
        {
            try
            {
                // Each of the three lookups matches FlexID plus one holder column. When the
                // model's ID for that holder is null, Entity Framework's default null semantics
                // make the query match rows whose column is null, so a row for another holder type
                // can come back. The null checks below keep such a row from being updated.
                var fpermuser = dataContext.FlexPermissions.Where(rp => rp.FlexID == flexpermissionModel.FlexID && rp.UserID == flexpermissionModel.UserID).FirstOrDefault();
                var fpermgroup = dataContext.FlexPermissions.Where(rp => rp.FlexID == flexpermissionModel.FlexID && rp.GroupID == flexpermissionModel.GroupID).FirstOrDefault();
                var fpermrole = dataContext.FlexPermissions.Where(rp => rp.FlexID == flexpermissionModel.FlexID && rp.RoleID == flexpermissionModel.RoleID).FirstOrDefault();

                // Precedence is user, then group, then role: only the first existing row whose
                // holder ID was supplied is updated. Example: FlexID 3, UserID null, GroupID 5.
                // Here fpermuser may hold a row with a null UserID but is skipped, and the group
                // row for 5 gets the new SecuritySettingID.
                if (fpermuser != null && flexpermissionModel.UserID != null)
                {
                    // An existing grant takes the SecuritySettingID passed in the model.
                    fpermuser.SecuritySettingID = flexpermissionModel.SecuritySettingID;

                    Update(fpermuser);
                }
                else if (fpermgroup != null && flexpermissionModel.GroupID != null)
                {
                    fpermgroup.SecuritySettingID = flexpermissionModel.SecuritySettingID;

                    Update(fpermgroup);
                }
                else if (fpermrole != null && flexpermissionModel.RoleID != null)
                {
                    fpermrole.SecuritySettingID = flexpermissionModel.SecuritySettingID;

                    Update(fpermrole);
                }
                else
                {
                    // No matching row was found, so the new row copies all three holder IDs from
                    // the model as given, null or not, along with the model's FlexPermissionID.
                    FlexPermission flexpermission = new FlexPermission();
                    flexpermission.FlexID = flexpermissionModel.FlexID;
                    flexpermission.UserID = flexpermissionModel.UserID;
                    flexpermission.SecuritySettingID = flexpermissionModel.SecuritySettingID;
                    flexpermission.GroupID = flexpermissionModel.GroupID;
                    flexpermission.RoleID = flexpermissionModel.RoleID;
                    // Both timestamps come from the local clock; the update branches above leave
                    // them unchanged.
                    flexpermission.CreatedAt = System.DateTime.Now;
                    flexpermission.UpdatedAt = System.DateTime.Now;
                    flexpermission.FlexPermissionID = flexpermissionModel.FlexPermissionID;
                    AddNew(flexpermission);
                }
                return true;
            }

            catch (DbEntityValidationException ex)
            {
                // Builds log text from the entity type and state plus one line per failing
                // property, and rethrows after logging.
                string errorMessages = string.Empty;
                // Retrieve the error messages as a list of strings.
                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var ve in validationErrors.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine +
                        string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                objErrorHandling.SaveError("", "System", "FlexPermissionRepository/AddFlexPermission", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                throw ex;
            }
            catch (Exception ex)
            {
                // Non-validation errors pass through without a log entry.
                throw ex;
            }
        }

        /// <summary>
        /// Delete Flex Permission To User
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="flexId"></param>
        /// <returns></returns>
        public bool DeleteFlexPermissionToUser(int userID, int flexId)
        {
            try
            {
                // Removes one row only: if several rows share this user and FlexID, just the first
                // returned is deleted.
                var frm = dataContext.FlexPermissions.Where(rp => rp.UserID == userID && rp.FlexID == flexId).FirstOrDefault();

                // Returns false rather than throwing when no row exists, and nothing is logged in
                // that case.
                if (frm != null)
                {
                    Delete(frm);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "FlexPermissionRepository/DeleteFlexPermissionToUser", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Flex  Permission To User");
                throw ex;
            }
        }

        /// <summary>
        /// Delete Flex Permission To Group
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="flexId"></param>
        /// <returns></returns>
        public bool DeleteFlexPermissionToGroup(int groupID, int flexId)
        {
            try
            {
                // Same rule as the user case: at most one matching group row is removed per call.
                var frm = dataContext.FlexPermissions.Where(rp => rp.GroupID == groupID && rp.FlexID == flexId).FirstOrDefault();

                if (frm != null)
                {
                    Delete(frm);
                    return true;
                }
                else
                    return false;

            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "FlexPermissionRepository/DeleteFlexPermissionToGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Flex  Permission To Group");
                throw ex;
            }
        }


        /// <summary>
        /// Delete Flex Permission To Role
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="flexId"></param>
        /// <returns></returns>
        public bool DeleteFlexPermissionToRole(int roleID, int flexId)
        {
            try
            {
                // Same rule for roles: a role with several rows on this FlexID needs one call per
                // row.
                var frm = dataContext.FlexPermissions.Where(rp => rp.RoleID == roleID && rp.FlexID == flexId).FirstOrDefault();

                if (frm != null)
                {
                    Delete(frm);
                    return true;
                }
                else
                    return false;

            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "FlexPermissionRepository/DeleteFlexPermissionToRole", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Flex  Permission To Role");
                throw ex;
            }
        }
    }
}
