/*
 * Manages help-text permission rows that give a security setting to a user, a group or a role.
 * Adding updates the SecuritySettingID of an existing row that matches the help text and subject,
 * or else inserts a new row carrying all three subject IDs from the model. Each of the three
 * delete methods removes the first row matching one subject and a help text, and reports whether
 * it found one. Row changes go through the inherited Update, AddNew and Delete against the
 * inherited dataContext. Validation failures on add, and any failure on delete, are logged through
 * ErrorLogHandling and then rethrown.
 */
#region Using
using System;
using System.Linq;
using System.Data.Entity.Validation;

using CalvoVio.DAL;

using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Repository.Interface;
#endregion


namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Class for defining the methods in repository pattern for the HelpTextPermission
    /// </summary>
    public class HelpTextPermissionRepository : BaseRepository<HelpTextPermission, CalvoVioDBContext>, IHelpTextPermissionRepository
    {
        /// <summary>
        /// Add HelpText Permission
        /// </summary>
        /// <param name="helptextpermissionModel"></param>
        /// <returns></returns>
        public bool AddHelpTextPermission(HelpTextPermissonModel helptextpermissionModel)
        {
            bool updated;
            try
            {

                // All three lookups always run, each as its own query, before any branch is
                // chosen, even when the model carries only one kind of subject ID.
                HelpTextPermission objHpTextPerToUser = dataContext.HelpTextPemissions.Where(rp => rp.HelpTextID == helptextpermissionModel.HelpTextID && rp.UserID == helptextpermissionModel.UserID).FirstOrDefault();

                HelpTextPermission objHpTextPerToGroup = dataContext.HelpTextPemissions.Where(rp => rp.HelpTextID == helptextpermissionModel.HelpTextID && rp.GroupID == helptextpermissionModel.GroupID).FirstOrDefault();

                HelpTextPermission objHpTextPerToRole = dataContext.HelpTextPemissions.Where(rp => rp.HelpTextID == helptextpermissionModel.HelpTextID && rp.RoleID == helptextpermissionModel.RoleID).FirstOrDefault();

                // Checks run in a fixed order: user, then group, then role. Only the first branch
                // that applies updates a row, so a model carrying both a user and a group
                // updates at most the user grant.
                if (objHpTextPerToUser != null && helptextpermissionModel.UserID != null)
                {
                    //update permission                        
                    objHpTextPerToUser.SecuritySettingID = helptextpermissionModel.SecuritySettingID;
                    // The null test on the model's UserID in the condition above means a row found
                    // by this lookup is only updated when the model actually names a user; the
                    // group and role branches below apply the same test to their own IDs.
                    Update(objHpTextPerToUser);
                }
                else if (objHpTextPerToGroup != null && helptextpermissionModel.GroupID != null)
                {
                    //update permission                        
                    objHpTextPerToGroup.SecuritySettingID = helptextpermissionModel.SecuritySettingID;
                    Update(objHpTextPerToGroup);
                }
                else if (objHpTextPerToRole != null && helptextpermissionModel.RoleID != null)
                {
                    //update permission                        
                    objHpTextPerToRole.SecuritySettingID = helptextpermissionModel.SecuritySettingID;
                    Update(objHpTextPerToRole);
                }
                else
                {
                    // Reached when no branch applies, either because no matching row exists or
                    // because the model's ID of that kind is null. Example: HelpTextID 5, GroupID
                    // 3, UserID and RoleID null, and no row for help text 5 and group 3, gives a
                    // new row with GroupID 3 and null user and role.
                    HelpTextPermission objHelpTextPermission = new HelpTextPermission();

                    objHelpTextPermission.HelpTextID = helptextpermissionModel.HelpTextID;
                    objHelpTextPermission.UserID = helptextpermissionModel.UserID;
                    objHelpTextPermission.SecuritySettingID = helptextpermissionModel.SecuritySettingID;
                    objHelpTextPermission.GroupID = helptextpermissionModel.GroupID;
                    objHelpTextPermission.RoleID = helptextpermissionModel.RoleID;
                    objHelpTextPermission.CreatedAt = DateTime.Now;
                    objHelpTextPermission.UpdatedAt = DateTime.Now;

                    AddNew(objHelpTextPermission);
                }

                // Every path that gets here sets true; there is no false result, because failures
                // leave the method as exceptions.
                updated = true;
            }
            catch (DbEntityValidationException exception)
            {
                string details = string.Empty;
                foreach (var eve in exception.EntityValidationErrors)
                {
                    details = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        details = details + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objError = new ErrorLogHandling();
                // The logged details come from the validation-error text built above, so the log
                // shows which properties of the permission row failed.
                objError.SaveError("", "System", "HelpTextPermissionRepository/AddHelpTextPermission", exception.StackTrace.ToString(), exception.Message.ToString(), details);
                throw exception;
            }
            catch (Exception exception)
            {
                // Exceptions other than validation errors are rethrown here without being logged.
                throw exception;
            }

            return updated;
        }

        /// <summary>
        /// Delete HelpText Permission To User
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="helpTextId"></param>
        /// <returns></returns>
        public bool DeleteHelpTextPermissionToUser(int userID, int helpTextId)
        {
            bool deleted;
            try
            {
                // FirstOrDefault removes at most one row per call, so duplicates for the same user
                // and help text need repeated calls.
                HelpTextPermission objHelpTextPerToUser = dataContext.HelpTextPemissions.Where(rp => rp.UserID == userID && rp.HelpTextID == helpTextId).FirstOrDefault();
                deleted = false;
                if (objHelpTextPerToUser != null)
                {
                    Delete(objHelpTextPerToUser);
                    deleted = true;
                }
                else
                {
                    deleted = false;
                }
                // False means no row matched, which lets the caller tell a missing grant from a
                // removed one; errors are thrown, not returned as false.
                return deleted;
            }
            catch (Exception exception)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "HelpTextPermissionRepository/DeleteHelpTextPermissionToUser", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Delete HelpText Permission To User");
                throw exception;
            }
        }

        /// <summary>
        /// Delete HelpText Permission To Group
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="helpTextId"></param>
        /// <returns></returns>
        public bool DeleteHelpTextPermissionToGroup(int groupID, int helpTextId)
        {
            bool deleted;
            try
            {
                // Same lookup-and-delete steps as the user variant, matching on GroupID instead;
                // at most one row is removed, and the result is false when none matched.
                HelpTextPermission objHelpTextPerToGroup = dataContext.HelpTextPemissions.Where(rp => rp.GroupID == groupID && rp.HelpTextID == helpTextId).FirstOrDefault();
                deleted = false;
                if (objHelpTextPerToGroup != null)
                {
                    Delete(objHelpTextPerToGroup);
                    deleted = true;
                }
                else
                {
                    deleted = false;
                }
                return deleted;
            }
            catch (Exception exception)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "HelpTextPermissionRepository/DeleteHelpTextPermissionToGroup", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Delete HelpText Permission To Group");
                throw exception;
            }
        }
        /// <summary>
        /// Delete HelpText Permission To Role
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="helpTextId"></param>
        /// <returns></returns>
        public bool DeleteHelpTextPermissionToRole(int roleID, int helpTextId)
        {
            bool deleted;
            try
            {
                // Same lookup-and-delete steps as the user variant, matching on RoleID; at most
                // one row is removed, and the result is false when none matched.
                HelpTextPermission objHelpTextPerToRole = dataContext.HelpTextPemissions.Where(rp => rp.RoleID == roleID && rp.HelpTextID == helpTextId).FirstOrDefault();
                deleted = false;
                if (objHelpTextPerToRole != null)
                {
                    Delete(objHelpTextPerToRole);
                    deleted = true;
                }
                else
                {
                    deleted = false;
                }
                return deleted;
            }
            catch (Exception exception)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "HelpTextPermissionRepository/DeleteHelpTextPermissionToRole", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Delete HelpText Permission To Role");
                throw exception;
            }
        }


    }
}
