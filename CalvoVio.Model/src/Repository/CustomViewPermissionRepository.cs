/*
 * Stores and removes grants that link a custom view to a user, group or role, each carrying a
 * security setting. AddCustomViewPermission works as an upsert: it looks up existing rows for the
 * view that match the model's user, group and role, then either updates one of them or inserts a
 * new row. The three delete methods each remove at most one row, matched on the view and one kind
 * of principal. All reads and writes go through the inherited dataContext and the base Update,
 * AddNew and Delete calls. Failures in the add and delete methods are logged through
 * ErrorLogHandling before being rethrown, except non-validation errors from the add path, which
 * are rethrown without logging.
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
    public class CustomViewPermissionRepository : BaseRepository<CustomViewPermission, CalvoVioDBContext>, ICustomViewPermissionRepository
    {

        /// <summary>
        /// Returns true once the update or insert call returns; it never returns false, because
        /// both catch blocks rethrow.
        /// </summary>
        public bool AddCustomViewPermission(CustomViewPermissionModel customviewpermissionModel)
        {
            bool isSuccess = false;
            try
            {
                // All three lookups run before any branch, and each takes only the first matching
                // row. For example, with CustomViewID 5, GroupID 3 and UserID null, the user
                // branch is skipped. If a row for view 5 and group 3 exists, its SecuritySettingID
                // is overwritten; otherwise a new row is inserted.
                CustomViewPermission userid = dataContext.CustomViewPermissions.Where(rp => rp.CustomViewID == customviewpermissionModel.CustomViewID && rp.UserID == customviewpermissionModel.UserID).FirstOrDefault();
                CustomViewPermission groupid = dataContext.CustomViewPermissions.Where(rp => rp.CustomViewID == customviewpermissionModel.CustomViewID && rp.GroupID == customviewpermissionModel.GroupID).FirstOrDefault();
                CustomViewPermission roleid = dataContext.CustomViewPermissions.Where(rp => rp.CustomViewID == customviewpermissionModel.CustomViewID && rp.RoleID == customviewpermissionModel.RoleID).FirstOrDefault();
                // The null check on the model's ID is what keeps a match on a missing user from
                // being treated as a user grant; the order user, group, role decides which
                // existing row is updated when several match.
                if (userid != null && customviewpermissionModel.UserID != null)
                {
                    // An existing grant takes the model's SecuritySettingID; CreatedAt and
                    // UpdatedAt are left unchanged on this path.
                    userid.SecuritySettingID = customviewpermissionModel.SecuritySettingID;
                    this.Update(userid);

                }
                else if (groupid != null && customviewpermissionModel.GroupID != null)
                {
                    // Only the security setting changes, so any user or role ID already stored on
                    // the matched group row is kept.
                    groupid.SecuritySettingID = customviewpermissionModel.SecuritySettingID;
                    this.Update(groupid);
                }
                else if (roleid != null && customviewpermissionModel.RoleID != null)
                {
                    roleid.SecuritySettingID = customviewpermissionModel.SecuritySettingID;
                    this.Update(roleid);
                }
                else
                {
                    // The insert copies all three principal IDs as given, so a model that carries
                    // both a user and a group yields one row holding both.
                    CustomViewPermission customViewPermission = new CustomViewPermission();
                    customViewPermission.CustomViewID = customviewpermissionModel.CustomViewID;
                    customViewPermission.UserID = customviewpermissionModel.UserID;
                    customViewPermission.SecuritySettingID = customviewpermissionModel.SecuritySettingID;
                    customViewPermission.GroupID = customviewpermissionModel.GroupID;
                    customViewPermission.RoleID = customviewpermissionModel.RoleID;
                    // CreatedAt and UpdatedAt come from two separate local-time DateTime.Now
                    // reads.
                    customViewPermission.CreatedAt = DateTime.Now;
                    customViewPermission.UpdatedAt = DateTime.Now;

                    this.AddNew(customViewPermission);
                }
                // Reached only when Update or AddNew returned without throwing.
                isSuccess = true;
            }
            catch (DbEntityValidationException exceptionObj)
            {
                var errmsg = string.Empty;
                foreach (var validationErrors in exceptionObj.EntityValidationErrors)
                {
                    // errmsg is reassigned for each failing entity, so the logged text holds only
                    // the last entity's header and its property errors.
                    errmsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errmsg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var messageLog = new ErrorLogHandling();
                messageLog.SaveError("", "System", "CustomViewPermissionRepository/AddCustomViewPermission", exceptionObj.StackTrace.ToString(), exceptionObj.Message.ToString(), errmsg);
                // The log is written first, so the caller still receives the validation exception
                // after it is recorded.
                throw exceptionObj;
            }
            catch (Exception exceptionObj)
            {
                // Non-validation failures from the add path are rethrown without being logged.
                throw exceptionObj;
            }
            return isSuccess;
        }
        public void DeleteCustomViewPermissionToUser(int userID, int customviewId)
        {
            try
            {
                // FirstOrDefault removes at most one row; if several rows share this user and
                // view, the others remain. No match is a silent no-op.
                CustomViewPermission customviewpermission = dataContext.CustomViewPermissions.Where(rp => rp.UserID == userID && rp.CustomViewID == customviewId).FirstOrDefault();
                if (customviewpermission != null)
                {

                    this.Delete(customviewpermission);

                }
            }
            catch (Exception exceptionObj)
            {
                var messageLog = new ErrorLogHandling();
                // The second argument and the location string identify the source in the error
                // log; the exception is rethrown after logging.
                messageLog.SaveError("", "System", "CustomViewPermissionRepository/DeleteCustomViewPermissionToUser", exceptionObj.StackTrace.ToString(), exceptionObj.Message.ToString(), "Error generating at Delete CustomView Permission To User");
                throw exceptionObj;
            }
        }
        public void DeleteCustomViewPermissionToGroup(int groupID, int customViewId)
        {
            try
            {

                // Only GroupID and view are compared, so a matching row is deleted even if it also
                // carries a user or role ID.
                CustomViewPermission customviewpermission = dataContext.CustomViewPermissions.Where(rp => rp.GroupID == groupID && rp.CustomViewID == customViewId).FirstOrDefault();
                if (customviewpermission != null)
                {
                    this.Delete(customviewpermission);

                }

            }
            catch (Exception exceptionObj)
            {
                var messageLog = new ErrorLogHandling();
                messageLog.SaveError("", "System", "CustomViewPermissionRepository/DeleteCustomViewPermissionToGroup", exceptionObj.StackTrace.ToString(), exceptionObj.Message.ToString(), "Error generating at Delete CustomView Permission To Group");
                throw exceptionObj;
            }
        }
        public void DeleteCustomViewPermissionToRole(int roleID, int customViewId)
        {
            try
            {

                // Same single-row, no-op-on-miss rule as the user and group deletes, matched on
                // RoleID and view.
                CustomViewPermission customviewpermission = dataContext.CustomViewPermissions.Where(rp => rp.RoleID == roleID && rp.CustomViewID == customViewId).FirstOrDefault();
                if (customviewpermission != null)
                {
                    this.Delete(customviewpermission);

                }

            }
            catch (Exception exceptionObj)
            {
                var messageLog = new ErrorLogHandling();
                // Logged with a role-specific location and message, then rethrown so the caller
                // still sees the failure.
                messageLog.SaveError("", "System", "CustomViewPermissionRepository/DeleteCustomViewPermissionToRole", exceptionObj.StackTrace.ToString(), exceptionObj.Message.ToString(), "Error generating at Delete CustomView Permission To Role");
                throw exceptionObj;
            }
        }
    }
}
