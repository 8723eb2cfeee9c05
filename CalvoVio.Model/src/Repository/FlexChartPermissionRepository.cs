/*
 * Maintains per-chart permission rows that grant a SecuritySettingID to a user, a group or a role.
 * AddFlexChartPermission works as an upsert. It looks for an existing row for the chart by user,
 * then by group, then by role, and updates the first match whose ID the model supplies. If there
 * is no such match, it inserts one new row with all three IDs copied from the model. Each of the
 * three delete methods removes the first row for a chart and one kind of grantee, and reports
 * whether a row was found. Changes are saved through the inherited Update, AddNew and Delete.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class FlexChartPermissionRepository : BaseRepository<FlexChartPermission, CalvoVioDBContext>, IFlexChartPermissionRepository
    {

        /// <summary>
        /// Add flexChart to UserPermission if not exist or update Flex Permission if exist
        /// </summary>
        /// <param name="flexchartpermissionModel"></param>
        /// <returns> bool </returns>
        public bool AddFlexChartPermission(FlexChartPermissionModel flexchartpermissionModel)
        {
            bool isSaved = false;
            try
            {
                // All three lookups run first, whichever IDs the model carries. A row found
                // through an ID the model leaves null is ignored, because each branch below also
                // requires that ID's HasValue.
                var flexchartpermissionUser = dataContext.FlexChartPermissions.Where(rp => rp.FlexChartID == flexchartpermissionModel.FlexChartID && rp.UserID == flexchartpermissionModel.UserID).FirstOrDefault();
                var flexchartpermissionGroup = dataContext.FlexChartPermissions.Where(rp => rp.FlexChartID == flexchartpermissionModel.FlexChartID && rp.GroupID == flexchartpermissionModel.GroupID).FirstOrDefault();
                var flexchartpermissionRole = dataContext.FlexChartPermissions.Where(rp => rp.FlexChartID == flexchartpermissionModel.FlexChartID && rp.RoleID == flexchartpermissionModel.RoleID).FirstOrDefault();

                // Precedence is user, then group, then role, and only one row is changed per call.
                // Example: UserID 5 has an existing row and GroupID 9 also has one, so only the
                // user row gets the new SecuritySettingID and the group row stays as it is.
                if (flexchartpermissionUser != null && flexchartpermissionModel.UserID.HasValue)
                {
                    // Updating an existing grant applies the model's SecuritySettingID, the same
                    // value a new row receives.
                    flexchartpermissionUser.SecuritySettingID = flexchartpermissionModel.SecuritySettingID;
                    Update(flexchartpermissionUser);
                }
                else if (flexchartpermissionGroup != null && flexchartpermissionModel.GroupID.HasValue)
                {
                    flexchartpermissionGroup.SecuritySettingID = flexchartpermissionModel.SecuritySettingID;
                    Update(flexchartpermissionGroup);
                }
                else if (flexchartpermissionRole != null && flexchartpermissionModel.RoleID.HasValue)
                {
                    flexchartpermissionRole.SecuritySettingID = flexchartpermissionModel.SecuritySettingID;
                    Update(flexchartpermissionRole);
                }
                else
                {
                    // No supplied ID has an existing row, so a single row is created holding all
                    // three IDs from the model, which lets one row carry a user, a group and a
                    // role together. Both timestamps take the same local clock reading source,
                    // DateTime.Now.
                    FlexChartPermission permission = new FlexChartPermission();
                    permission.FlexChartID = flexchartpermissionModel.FlexChartID;
                    permission.UserID = flexchartpermissionModel.UserID;
                    permission.SecuritySettingID = flexchartpermissionModel.SecuritySettingID;
                    permission.GroupID = flexchartpermissionModel.GroupID;
                    permission.RoleID = flexchartpermissionModel.RoleID;
                    permission.CreatedAt = DateTime.Now;
                    permission.UpdatedAt = DateTime.Now;

                    AddNew(permission);
                }
                // Reached only when the chosen Update or AddNew call returns without throwing;
                // every failure leaves by rethrowing, so no path returns false.
                isSaved = true;
            }
            catch (DbEntityValidationException ex)
            {
                string errorMessages = string.Empty;
                foreach (var entityValidationErrors in ex.EntityValidationErrors)
                {
                    // The message is reassigned for each failing entity rather than appended to.
                    // With several invalid entities, only the last one's header and property
                    // errors are logged. Example: two entities with one property error each log
                    // just the second entity's header and its one line.
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    entityValidationErrors.Entry.Entity.GetType().Name, entityValidationErrors.Entry.State);
                    foreach (var validationError in entityValidationErrors.ValidationErrors)
                    {
                        // Each property error goes on its own line under the entity header, giving
                        // the property name and the validation message.
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                       validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "FlexChartPermissionRepository/AddFlexChartPermission", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other exception is rethrown without being logged; only validation failures
                // are recorded here.
                throw ex;
            }
            return isSaved;
        }

        /// <summary>
        /// Delete the UserFlexChart Permission
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="flexchartId"></param>
        /// <returns>bool</returns>
        public bool DeleteFlexChartPermissionToUser(int userID, int flexchartId)
        {
            try
            {
                // Only the first row matching this user and chart is removed. A false result means
                // no such row existed, and that case raises no exception.
                FlexChartPermission flexchartpermissionUser = dataContext.FlexChartPermissions.Where(rp => rp.UserID == userID && rp.FlexChartID == flexchartId).FirstOrDefault();
                if (flexchartpermissionUser != null)
                {
                    Delete(flexchartpermissionUser);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Lookup or delete failures are logged with this method's location before being
                // rethrown to the caller.
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "FlexChartPermissionRepository/DeleteFlexChartPermissionToUser", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Flex Chart Permission To User");
                throw ex;
            }
        }

        /// <summary>
        /// Delete the Group FlexChart Permission
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="flexchartId"></param>
        /// <returns>bool</returns>
        public bool DeleteFlexChartPermissionToGroup(int groupID, int flexchartId)
        {
            try
            {
                // Same contract as the user delete, keyed by group: the first matching row is
                // removed and true is returned; otherwise false is returned.
                FlexChartPermission flexchartpermissionGroup = dataContext.FlexChartPermissions.Where(rp => rp.GroupID == groupID && rp.FlexChartID == flexchartId).FirstOrDefault();
                if (flexchartpermissionGroup != null)
                {
                    Delete(flexchartpermissionGroup);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "FlexChartPermissionRepository/DeleteFlexChartPermissionToGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Flex Chart Permission To Group");
                throw ex;
            }
        }

        /// <summary>
        /// Delete the Role FlexChart Permission
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="flexchartId"></param>
        /// <returns>bool</returns>
        public bool DeleteFlexChartPermissionToRole(int roleID, int flexchartId)
        {
            try
            {
                // Same contract keyed by role: true only when a row for this role and chart
                // existed and was passed to Delete.
                FlexChartPermission flexchartpermissionRole = dataContext.FlexChartPermissions.Where(rp => rp.RoleID == roleID && rp.FlexChartID == flexchartId).FirstOrDefault();
                if (flexchartpermissionRole != null)
                {
                    Delete(flexchartpermissionRole);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Role delete failures are logged under this method's name, then rethrown.
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "FlexChartPermissionRepository/DeleteFlexChartPermissionToRole", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Flex Chart Permission To Role");
                throw ex;
            }
        }
    }
}
