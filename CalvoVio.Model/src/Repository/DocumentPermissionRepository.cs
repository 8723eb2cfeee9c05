/*
 * Keeps the rows that link a document to a user, group or role with a security setting, using the
 * base repository's Update, AddNew and Delete. AddDocumentPermission works as an upsert: it looks
 * for an existing row for the document and the requested principal, checking user, then group,
 * then role, and changes that row's SecuritySettingID; if none matches, it inserts a new row. Each
 * delete method removes at most one row matching the document and one principal id, and returns
 * whether a row was found. Add logs only validation failures, while the deletes log any failure;
 * either way the exception is rethrown.
 */
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using System;
using System.Data.Entity.Validation;
using CalvoVio.DAL;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class DocumentPermissionRepository : BaseRepository<DocumentPermission, CalvoVioDBContext>, IDocumentPermissionRepository
    {
        /// <summary>
        /// add document to user/group
        /// </summary>
        /// <param name="documentpermissionModel"></param>
        /// <returns></returns>
        public bool AddDocumentPermission(DocumentPermissionModel documentpermissionModel)
        {
            try
            {
                // All three lookups run before any branch, one query each, even when the model
                // names only one principal; each one takes the first row for this document and
                // that principal id.
                var deletedUserPermission = this.dataContext.DocumentPermissions.Where(dp => (dp.SynergyPortalDocumentID == documentpermissionModel.SynergyPortalDocumentID && dp.UserID == documentpermissionModel.UserID)).FirstOrDefault();
                var deletedGroupPermission = this.dataContext.DocumentPermissions.Where(dp => (dp.SynergyPortalDocumentID == documentpermissionModel.SynergyPortalDocumentID && dp.GroupID == documentpermissionModel.GroupID)).FirstOrDefault();
                var deletedRolePermission = this.dataContext.DocumentPermissions.Where(dp => (dp.SynergyPortalDocumentID == documentpermissionModel.SynergyPortalDocumentID && dp.RoleID == documentpermissionModel.RoleID)).FirstOrDefault();
                if (deletedUserPermission != null)
                {
                    // This check stops a request that has no UserID from changing a row found by
                    // the user lookup, since that lookup compared against the model's null UserID.
                    if (documentpermissionModel.UserID != null)
                    {
                        // The existing row takes the requested SecuritySettingID instead of a
                        // duplicate being inserted.
                        deletedUserPermission.SecuritySettingID = documentpermissionModel.SecuritySettingID;
                        Update(deletedUserPermission);
                        // Returning here means a model that names both a user and a group only
                        // updates the user row; the group and role branches are not reached.
                        return true;
                    }
                }
                if (deletedGroupPermission != null)
                {
                    if (documentpermissionModel.GroupID != null)
                    {
                        // The group row is changed only when no user row was updated first and the
                        // model actually carries a GroupID.
                        deletedGroupPermission.SecuritySettingID = documentpermissionModel.SecuritySettingID;
                        Update(deletedGroupPermission);
                        return true;
                    }
                }
                if (deletedRolePermission != null)
                {
                    if (documentpermissionModel.RoleID != null)
                    {
                        // The role branch comes last, so it is used only when neither a user nor a
                        // group row took the update.
                        deletedRolePermission.SecuritySettingID = documentpermissionModel.SecuritySettingID;
                        Update(deletedRolePermission);
                        return true;
                    }
                }
                // A new row is built only when no row matched for a principal the model names, and
                // it copies all three ids as given. A model with UserID 5 and GroupID 7 therefore
                // becomes one row that holds both ids.
                DocumentPermission documentpermission = new DocumentPermission();
                documentpermission.SynergyPortalDocumentID = documentpermissionModel.SynergyPortalDocumentID;
                documentpermission.SecuritySettingID = documentpermissionModel.SecuritySettingID;
                documentpermission.UserID = documentpermissionModel.UserID;
                documentpermission.GroupID = documentpermissionModel.GroupID;
                documentpermission.RoleID = documentpermissionModel.RoleID;
                // Two separate DateTime.Now reads in local time, so CreatedAt and UpdatedAt can
                // differ by a few ticks.
                documentpermission.CreatedAt = DateTime.Now;
                documentpermission.UpdatedAt = DateTime.Now;
                AddNew(documentpermission);
                return true;
            }
            catch (DbEntityValidationException dbentityValidateException)
            {
                string validationError = string.Empty;
                foreach (var eve in dbentityValidateException.EntityValidationErrors)
                {
                    // Each entity's header replaces the text built so far, so the logged detail
                    // describes the last entity in EntityValidationErrors.
                    validationError = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        // Every property error of that entity goes on its own line, after the
                        // header.
                        validationError += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling errorlog = new ErrorLogHandling();
                // The stack trace, the message and the assembled validation text are logged before
                // the exception goes back to the caller.
                errorlog.SaveError("", "System", "DocumentPermissionRepository/AddDocumentPermission", dbentityValidateException.StackTrace.ToString(), dbentityValidateException.Message.ToString(), validationError);
                throw dbentityValidateException;
            }
            catch (Exception dbException)
            {
                // Exceptions other than validation errors are rethrown without being logged in
                // this method, unlike in the delete methods.
                throw dbException;
            }
            
        }

        /// <summary>
        /// Delete document to user
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="synergyPortalDocumentID"></param>
        /// <returns></returns>
        public bool DeleteDocumentPermissionToUser(int userID, int synergyPortalDocumentID)
        {
            try
            {
                bool isUserDocDeleted = false;
                // FirstOrDefault picks a single row, so if several rows share this user and
                // document, the others are left in place.
                var documentpermission = this.dataContext.DocumentPermissions.Where(dp => (dp.UserID == userID && dp.SynergyPortalDocumentID == synergyPortalDocumentID)).FirstOrDefault();
                if (documentpermission != null)
                {
                    Delete(documentpermission);
                    isUserDocDeleted = true;
                }
                // False means no row matched; that case is not an error, and nothing is logged.
                return isUserDocDeleted;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                // A failure is logged with a fixed description and then rethrown, so callers get
                // an exception, never false, when the lookup or delete fails.
                errorlog.SaveError("", "System", "DocumentPermissionRepository/DeleteDocumentPermissionToUser", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Document Permission To User");
                throw ex;
            }
        }
        /// <summary>
        /// Delete document to group
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="synergyPortalDocumentID"></param>
        /// <returns></returns>
        public bool DeleteDocumentPermissionToGroup(int groupID, int synergyPortalDocumentID)
        {
            try
            {
                bool isGroupDocDeleted = false;
                // Same lookup as the user delete, but keyed on GroupID; at most one matching row
                // is removed.
                var documentpermission = this.dataContext.DocumentPermissions.Where(dp => (dp.GroupID == groupID && dp.SynergyPortalDocumentID == synergyPortalDocumentID)).FirstOrDefault();
                if (documentpermission != null)
                {
                    Delete(documentpermission);
                    isGroupDocDeleted = true;
                }
                return isGroupDocDeleted;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                // Logged under this method's own path so that group failures can be told apart
                // from user and role failures.
                errorlog.SaveError("", "System", "DocumentPermissionRepository/DeleteDocumentPermissionToGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Document Permission To Group");
                throw ex;
            }
        }

        /// <summary>
        /// Delete document to role
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="synergyPortalDocumentID"></param>
        /// <returns></returns>
        public bool DeleteDocumentPermissionToRole(int roleID, int synergyPortalDocumentID)
        {
            try
            {
                bool isRoleDocDeleted = false;
                // Keyed on RoleID; as with the other deletes, a missing row gives false rather
                // than an exception.
                var documentpermission = this.dataContext.DocumentPermissions.Where(dp => (dp.RoleID == roleID && dp.SynergyPortalDocumentID == synergyPortalDocumentID)).FirstOrDefault();
                if (documentpermission != null)
                {
                    Delete(documentpermission);
                    isRoleDocDeleted = true;
                }
                return isRoleDocDeleted;
            }
            catch(Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                // Failures are logged with the role description and then rethrown to the caller.
                errorlog.SaveError("", "System", "DocumentPermissionRepository/DeleteDocumentPermissionToRole", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Document Permission To Role");
                throw ex;
            }
        }
    }
}
