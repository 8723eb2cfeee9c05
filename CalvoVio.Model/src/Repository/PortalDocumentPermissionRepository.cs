/*
 * Keeps permission rows that link a portal document to a security setting for a user, a group or a
 * role, reading through the context and writing through the base repository's Update, AddNew and
 * Delete. Adding first looks for a row for the same document and user, group or role; when one is
 * found and the model carries that ID, only its security setting changes instead of a new row
 * being inserted. Each delete method finds one row by document and a single ID and removes it if
 * present. Errors are logged through ErrorLogHandling under the method path and rethrown, except
 * non-validation errors in the add path, which are rethrown without logging.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Data;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public   class PortalDocumentPermissionRepository : BaseRepository<PortalDocumentPermission, CalvoVioDBContext>, IPortalDocumentPermissionRepository
    {
        /// <summary>
        /// Returns true whenever no exception escapes, whether a row was updated or inserted; a
        /// failure surfaces as a thrown exception, never as false.
        /// </summary>
        public bool AddPortalDocumentPermission(PortalDocumentPermissionModel portaldocumentpermissionModel)
        {

            PortalDocumentPermission portaldocumentpermission;
            PortalDocumentPermission portaldocumentpermissionGroup = new PortalDocumentPermission();
            PortalDocumentPermission portaldocumentpermissionRole = new PortalDocumentPermission();

            try
            {
                // The three lookups each take the first row for this document matching one of the
                // model's IDs, or null, so every candidate is known before choosing whether to
                // update or insert.
                portaldocumentpermission = dataContext.PortalDocumentPermissions.Where(dp => dp.PortalDocumentID == portaldocumentpermissionModel.PortalDocumentID && 
                                            dp.UserID == portaldocumentpermissionModel.UserID).FirstOrDefault();
                 portaldocumentpermissionGroup = dataContext.PortalDocumentPermissions.Where(dp => dp.PortalDocumentID == portaldocumentpermissionModel.PortalDocumentID &&
                                          dp.GroupID == portaldocumentpermissionModel.GroupID).FirstOrDefault();
                 portaldocumentpermissionRole = dataContext.PortalDocumentPermissions.Where(dp => dp.PortalDocumentID == portaldocumentpermissionModel.PortalDocumentID &&
                                            dp.RoleID == portaldocumentpermissionModel.RoleID).FirstOrDefault();

                

                // Checks run in order user, group, role, so a model with both UserID 5 and GroupID
                // 3 on document 10 updates the user-5 row if it exists and leaves any group-3 row
                // alone. The model-side null test keeps a branch from firing when that ID is not
                // being set.
                if (portaldocumentpermission != null && portaldocumentpermissionModel.UserID != null)
                {
                    // A reused rule takes the SecuritySettingID the model carries, as a new rule
                    // does.
                    portaldocumentpermission.SecuritySettingID = portaldocumentpermissionModel.SecuritySettingID;
                    this.Update(portaldocumentpermission);
                }
                else if (portaldocumentpermissionGroup != null && portaldocumentpermissionModel.GroupID != null)
                {
                    // Only the security setting changes; the matched row keeps its own user, group
                    // and role IDs.
                    portaldocumentpermissionGroup.SecuritySettingID = portaldocumentpermissionModel.SecuritySettingID;
                    this.Update(portaldocumentpermissionGroup);
                }
                else if (portaldocumentpermissionRole != null && portaldocumentpermissionModel.RoleID != null)
                {
                    portaldocumentpermissionRole.SecuritySettingID = portaldocumentpermissionModel.SecuritySettingID;
                    this.Update(portaldocumentpermissionRole);
                }
                else
                {
                    
                        // Reached when no matching row exists for any ID the model supplies; the
                        // new row copies all three IDs as given, so null ones stay null.
                        PortalDocumentPermission portaldocumentpermissionnew = new PortalDocumentPermission();
                        portaldocumentpermissionnew.PortalDocumentID = portaldocumentpermissionModel.PortalDocumentID;
                        portaldocumentpermissionnew.SecuritySettingID = portaldocumentpermissionModel.SecuritySettingID;
                        portaldocumentpermissionnew.UserID = portaldocumentpermissionModel.UserID;
                        portaldocumentpermissionnew.GroupID = portaldocumentpermissionModel.GroupID;
                        portaldocumentpermissionnew.RoleID = portaldocumentpermissionModel.RoleID;
                        // Both timestamps use local server time and start equal on a new row.
                        portaldocumentpermissionnew.CreatedAt = DateTime.Now;
                        portaldocumentpermissionnew.UpdatedAt = DateTime.Now;
                        this.AddNew(portaldocumentpermissionnew);
                    
                    
                }

                return true;

            }

            #region Catch
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds a readable message from the entity and property errors that Entity
                // Framework reports, since the exception's own message does not list them.
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objerrorloghandling = new ErrorLogHandling();
                // The empty first argument and "System" go in as fixed values, and the method path
                // identifies where the error came from in the log.
                objerrorloghandling.SaveError("", "System", "PortalDocumentPermissionRepository/AddPortalDocumentPermission",
                     dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Other exceptions are passed to the caller without being logged here.
                throw ex;
            }
            #endregion
        }




        /// <summary>
        /// Removes at most one row, the first found for this user and document; with no match the
        /// call does nothing.
        /// </summary>
        public void DeletePortalDocumentPermissionToUser(Int32 userID, Int32 portalDocumentID)
        {
            
                try
                {
                    PortalDocumentPermission portaldocumentpermission = dataContext.PortalDocumentPermissions.Where
                        (dp => dp.UserID == userID && dp.PortalDocumentID == portalDocumentID).FirstOrDefault();
                    // A missing row is not treated as an error, so repeated deletes are harmless.
                    if (portaldocumentpermission != null)
                    {
                      this.Delete(portaldocumentpermission);
                    }
                }
                 catch (Exception ex)
                 {
                     // The lookup or delete failure is logged with a fixed description before
                     // being rethrown to the caller.
                     ErrorLogHandling objerrorloghandling = new ErrorLogHandling();
                        objerrorloghandling.SaveError("", "System", "PortalDocumentPermissionRepository/DeletePortalDocumentPermissionToUser",
                                 ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Portal Document Permission To User");
                        throw ex;
                    }
        }

        /// <summary>
        /// Same lookup, delete and logging pattern as the user variant, matched on GroupID; rows
        /// for users or roles on the same document are untouched.
        /// </summary>
        public void DeletePortalDocumentPermissionToGroup(Int32 groupID, Int32 portalDocumentID)
        {

            try
            {
                PortalDocumentPermission portaldocumentpermissionGroup = dataContext.PortalDocumentPermissions.Where
                    (dp => dp.GroupID == groupID && dp.PortalDocumentID == portalDocumentID).FirstOrDefault();
                if (portaldocumentpermissionGroup != null)
                {
                    this.Delete(portaldocumentpermissionGroup);
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling objerrorloghandling = new ErrorLogHandling();
                objerrorloghandling.SaveError("", "System", "PortalDocumentPermissionRepository/DeletePortalDocumentPermissionToGroup",
                         ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Portal Document Permission To Group");
                throw ex;
            }
        }

        /// <summary>
        /// Same pattern again, matched on RoleID; only the first matching row for the role and
        /// document is removed.
        /// </summary>
        public void DeletePortalDocumentPermissionToRole(Int32 roleID, Int32 portalDocumentID)
        {

            try
            {

                PortalDocumentPermission portaldocumentpermissionRole = dataContext.PortalDocumentPermissions.Where
                    (dp => dp.RoleID== roleID && dp.PortalDocumentID == portalDocumentID).FirstOrDefault();
                if (portaldocumentpermissionRole != null)
                {
                    this.Delete(portaldocumentpermissionRole);
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling objerrorloghandling = new ErrorLogHandling();
                objerrorloghandling.SaveError("", "System", "PortalDocumentPermissionRepository/DeletePortalDocumentPermissionToRole",
                         ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Portal Document Permission To Role");
                throw ex;
            }
        }
    }
}
