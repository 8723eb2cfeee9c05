/*
 * Grants and revokes access to a custom page for a user, a group or a role, each grant being a
 * CustomPagePermission row that carries a SecuritySettingID. Adding first looks for an existing
 * grant on the same page by user, then group, then role. It rewrites the SecuritySettingID of the
 * first match whose subject ID is set in the model, and inserts a new row only when none applies.
 * The three delete methods each remove the first row for one subject on one page, and they log and
 * rethrow on failure.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Linq;

namespace CalvoVio.Model.Repository
{

    /// <summary>
    /// CustomPagePermission Repository.
    /// </summary>
    public  class CustomPagePermissionRepository :BaseRepository<CustomPagePermission,CalvoVioDBContext>, ICustomPagePermissionRepository
    {

        /// <summary>
        /// To Add CustomPagePermission
        /// </summary>
        /// <param name="custompagepermissionModel">CustomPagePermissionModel</param>
        /// <returns>true/false</returns>
        public bool AddCustomPagePermission(CustomPagePermissionModel custompagepermissionModel)
        {
            try
            {
                // All three lookups run up front, one query each, before any of them is checked.
                // Each matches the page plus one subject ID and keeps only the first row found.
                var custompagepermission1 = dataContext.CustomPagePermissions.Where(rp => rp.CustomPageID == custompagepermissionModel.CustomPageID && rp.UserID == custompagepermissionModel.UserID).FirstOrDefault();
                var custompagepermission2 = dataContext.CustomPagePermissions.Where(rp => rp.CustomPageID == custompagepermissionModel.CustomPageID && rp.GroupID == custompagepermissionModel.GroupID).FirstOrDefault();
                var custompagepermission3 = dataContext.CustomPagePermissions.Where(rp => rp.CustomPageID == custompagepermissionModel.CustomPageID && rp.RoleID == custompagepermissionModel.RoleID).FirstOrDefault();

                if (custompagepermission1 != null)
                {
                    // A found row counts only when the model actually carries that subject's ID,
                    // and the checks go user, then group, then role, with the first one that
                    // passes returning. Example: the model has UserID 5 and RoleID 3, and grants
                    // exist for both on this page. Only the user grant's SecuritySettingID
                    // changes, and the role grant is left as it was.
                    if (custompagepermissionModel.UserID != null)
                    {
                        // An existing grant takes the SecuritySettingID in the model, as a new
                        // row does.
                        custompagepermission1.SecuritySettingID = custompagepermissionModel.SecuritySettingID;                        
                        this.Update(custompagepermission1);
                        return true;
                    }
                }
                if (custompagepermission2 != null)
                {
                    // This is reached only when no user grant was updated, and the same rule
                    // applies to groups.
                    if (custompagepermissionModel.GroupID != null)
                    {
                        custompagepermission2.SecuritySettingID = custompagepermissionModel.SecuritySettingID;                       
                        this.Update(custompagepermission2);
                        return true;
                    }
                }

                if (custompagepermission3 != null)
                {
                    // This is reached only when neither a user grant nor a group grant was
                    // updated.
                    if (custompagepermissionModel.RoleID != null)
                    {
                        custompagepermission3.SecuritySettingID = custompagepermissionModel.SecuritySettingID;                        
                        this.Update(custompagepermission3);
                        return true;
                    }
                }
                // No existing grant applied, so one row is inserted carrying every subject ID in
                // the model. That can be more than one, for example a user and a role together.
                // The row also takes the model's CustomPagePermissionID.
                CustomPagePermission custompagepermission = new CustomPagePermission();
                custompagepermission.CustomPageID = custompagepermissionModel.CustomPageID;
                custompagepermission.UserID = custompagepermissionModel.UserID;
                custompagepermission.SecuritySettingID = custompagepermissionModel.SecuritySettingID;
                custompagepermission.GroupID = custompagepermissionModel.GroupID;
                custompagepermission.RoleID = custompagepermissionModel.RoleID;
                // CreatedAt and UpdatedAt both take local server time at insert, so a new grant
                // starts with equal timestamps.
                custompagepermission.CreatedAt = DateTime.Now;
                custompagepermission.UpdatedAt = DateTime.Now;
                custompagepermission.CustomPagePermissionID = custompagepermissionModel.CustomPagePermissionID;
           
               this.AddNew(custompagepermission);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // Collects the failing entity's type and state, then each property error, into one
                // text for the log. Unlike the parameter repository's add, the exception is
                // rethrown after logging, so callers never get a false result from this method.
                string exep = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    exep = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                       eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        exep = exep + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling _error = new ErrorLogHandling();
                _error.SaveError(string.Empty, "System", "CustomPagePermissionRepository/AddCustomPagePermission", e.StackTrace.ToString(), e.Message.ToString(), exep);


                throw e;
            }
            catch (Exception ex)
            {
                // Errors other than validation errors are rethrown here without being logged.
                throw ex;
            }
        }

        /// <summary>
        /// To Delete Custom Page Permission To User
        /// </summary>
        /// <param name="userID">int</param>
        /// <param name="custompageId">int</param>
        public void DeleteCustomPagePermissionToUser(int userID, int custompageId)
        {
            try
            {
                // Only the first matching row is deleted per call. If the user has no grant on the
                // page, nothing happens and no error is raised.
                var related_roles = dataContext.CustomPagePermissions.Where(rp => rp.UserID == userID && rp.CustomPageID == custompageId).FirstOrDefault();
                if (related_roles != null)
                {
                    Delete(related_roles);
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling _error = new ErrorLogHandling();
                _error.SaveError(string.Empty, "System", "CustomPagePermissionRepository/DeleteCustomPagePermissionToUser", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Custom Page Permission To User");
                // The failure is logged under this method's name and then rethrown to the caller.
                throw ex;
            }


        }


        /// <summary>
        /// To Delete CustomPagePermission To Group
        /// </summary>
        /// <param name="groupID">int</param>
        /// <param name="custompageId">int</param>
        public void DeleteCustomPagePermissionToGroup(int groupID, int custompageId)
        {
            try
            {
                // Same pattern as the user variant, keyed on GroupID. A group with no grant on the
                // page is left alone without error.
                var related_roles = dataContext.CustomPagePermissions.Where(rp => rp.GroupID == groupID && rp.CustomPageID == custompageId).FirstOrDefault();
                if (related_roles != null)
                {
                    Delete(related_roles);
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling _error = new ErrorLogHandling();
                _error.SaveError(string.Empty, "System", "CustomPagePermissionRepository/DeleteCustomPagePermissionToGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Custom Page Permission To Group");
                // The failure is logged under the group variant's name and then rethrown.
                throw ex;
            }


        }

        /// <summary>
        ///To Delete Custom Page Permission To Role
        /// </summary>
        /// <param name="roleID">int</param>
        /// <param name="custompageId">int</param>
        public void DeleteCustomPagePermissionToRole(int roleID, int custompageId)
        {
            try
            {
                // Same pattern keyed on RoleID. Only the first matching grant goes, and a missing
                // one is ignored.
                var related_roles = dataContext.CustomPagePermissions.Where(rp => rp.RoleID == roleID && rp.CustomPageID == custompageId).FirstOrDefault();
                if (related_roles != null)
                {
                    Delete(related_roles);
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling _error = new ErrorLogHandling();
                _error.SaveError(string.Empty, "System", "CustomPagePermissionRepository/DeleteCustomPagePermissionToRole", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Custom Page Permission To Role");
                // The failure is logged under the role variant's name and then rethrown.
                throw ex;
            }


        }
    }
}
