/*
 * Keeps status permission rows, each tying a status and a security key to one user, group or role
 * with a security setting, and clears cached status lists whenever those rows change.
 * AddStatusPermission updates the setting on an existing row for the first owner found in user,
 * group, role order, or inserts a new row; the three delete methods each remove one row found by
 * owner ID, status and key. Every public method first removes cache entries chosen by the security
 * key, then queries dataContext and passes the row to Update, AddNew or Delete from the base
 * class. Validation failures and delete errors are written to the error log before being rethrown.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for StatusPermission entities on CalvoVioDBContext; dataContext and the Update,
    /// AddNew and Delete calls come from BaseRepository.
    /// </summary>
    public class StatusPermissionRepository : BaseRepository<StatusPermission, CalvoVioDBContext>, IStatusPermissionRepository
    {
        /// <summary>
        /// Each repository instance creates its own CacheProvider; the methods here only remove
        /// keys through it and never read from it.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();

        public bool AddStatusPermission(StatusPermissionModel statuspermissionModel)
        {
            try
            {
                // Cache entries are cleared before any database work, so they are gone even when
                // the later query or save throws. The key lists for 71, 35 and 141 share only
                // GetAllIsFinalPolicyStatusses, which all three remove; any other key value clears
                // nothing.
                if (statuspermissionModel.SecurityKeyID == 71)
                {
                    cacheProvider.Remove("GetAllIssueTrackerStatusses");
                    cacheProvider.Remove("GetAllIsFinalIssueTrackerStatusses");
                    cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                }
                if (statuspermissionModel.SecurityKeyID == 35)
                {
                    cacheProvider.Remove("GetAllLeadStatusses");
                    cacheProvider.Remove("GetAllIsFinalLeadStatusses");
                    cacheProvider.Remove("GetAllNotFinalAndSuccesfulLeadStatusses");
                    cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                }
                if (statuspermissionModel.SecurityKeyID == 141)
                {
                    cacheProvider.Remove("GetAllQuoteStatusses");
                    cacheProvider.Remove("GetAllNotFinalAndSuccesfulQuoteStatusses");
                    cacheProvider.Remove("GetAllIsFinalSalesStatusses");
                    cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                }

                // All three queries run whatever the model holds, each taking the first row for
                // the same status and key under the user, group or role ID.
                var userStatusPermission = dataContext.StatusPermissions.Where(rp => rp.StatusID == statuspermissionModel.StatusID && rp.UserID == statuspermissionModel.UserID && rp.SecurityKeyID == statuspermissionModel.SecurityKeyID).FirstOrDefault();
                var GroupStatusPermission = dataContext.StatusPermissions.Where(rp => rp.StatusID == statuspermissionModel.StatusID && rp.GroupID == statuspermissionModel.GroupID && rp.SecurityKeyID == statuspermissionModel.SecurityKeyID).FirstOrDefault();
                var RoleStatusPermission = dataContext.StatusPermissions.Where(rp => rp.StatusID == statuspermissionModel.StatusID && rp.RoleID == statuspermissionModel.RoleID && rp.SecurityKeyID == statuspermissionModel.SecurityKeyID).FirstOrDefault();

                // Only the first matching owner is updated, checked in the order user, group,
                // role. A model carrying both a UserID and a GroupID with an existing user row
                // never touches the group row.
                if (userStatusPermission != null
                    && statuspermissionModel.UserID.HasValue)
                {
                    // An existing row takes the SecuritySettingID passed in the model, as a newly
                    // created row does.
                    userStatusPermission.SecuritySettingID = statuspermissionModel.SecuritySettingID;
                    Update(userStatusPermission);
                }
                else if (GroupStatusPermission != null
                    && statuspermissionModel.GroupID.HasValue)
                {
                    // The HasValue check means a row found while GroupID is null is never updated
                    // here, so a null group ID cannot send the new setting onto some other row.
                    GroupStatusPermission.SecuritySettingID = statuspermissionModel.SecuritySettingID;
                    Update(GroupStatusPermission);
                }
                else if (RoleStatusPermission != null
                    && statuspermissionModel.RoleID.HasValue)
                {
                    RoleStatusPermission.SecuritySettingID = statuspermissionModel.SecuritySettingID;
                    Update(RoleStatusPermission);
                }
                else
                {
                    // Reached when no owner branch matched. For example, a model with UserID 5,
                    // null GroupID and RoleID, and no user row for that status and key skips the
                    // group and role branches because their HasValue checks fail, so a new row is
                    // built with all three owner IDs copied as given.
                    StatusPermission statusPermission = new StatusPermission
                    {
                        StatusID = statuspermissionModel.StatusID,
                        UserID = statuspermissionModel.UserID,
                        SecuritySettingID = statuspermissionModel.SecuritySettingID,
                        GroupID = statuspermissionModel.GroupID,
                        RoleID = statuspermissionModel.RoleID,
                        SecurityKeyID = statuspermissionModel.SecurityKeyID,
                        CreatedAt = DateTime.Now,
                        UpdatedAt = DateTime.Now
                    };
                    // CreatedAt and UpdatedAt both take local time from separate DateTime.Now
                    // reads, so they can differ slightly.
                    AddNew(statusPermission);
                }

                // Success always returns true; every failure leaves by an exception, so callers
                // never see false.
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                // For each failing entity, writes its type name and entry state followed by one
                // line per property error, and this text becomes the detail of the log entry.
                var errorMessages = string.Empty;

                foreach (var validationResults in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationResults.Entry.Entity.GetType().Name, validationResults.Entry.State);
                    foreach (var error in validationResults.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }

                // The log entry uses an empty first argument, "System" as the source and a method
                // tag, then the original exception is rethrown so callers still see the validation
                // failure.
                ErrorLogHandling error_log = new ErrorLogHandling();
                error_log.SaveError("", "System", "StatusPermissionRepository/AddStatusPermission", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                throw ex;
            }
            catch(Exception exception)
            {
                // Any other exception is rethrown without being logged.
                throw exception;
            }
        }

        /// <summary>
        /// Removes the permission row a user holds for a given status and security key, after
        /// clearing the cache keys that key maps to.
        /// </summary>
        public void DeleteStatusPermissionToUser(int userID, int StatusId, int securitykeyId)
        {
            try
            {
                if (securitykeyId == 71)
                {
                    cacheProvider.Remove("GetAllIssueTrackerStatusses");
                    cacheProvider.Remove("GetAllIsFinalIssueTrackerStatusses");
                    cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                }
                if (securitykeyId == 35)
                {
                    cacheProvider.Remove("GetAllLeadStatusses");
                    cacheProvider.Remove("GetAllIsFinalLeadStatusses");
                    cacheProvider.Remove("GetAllNotFinalAndSuccesfulLeadStatusses");
                    cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                }
                if (securitykeyId == 141)
                {
                    cacheProvider.Remove("GetAllQuoteStatusses");
                    cacheProvider.Remove("GetAllNotFinalAndSuccesfulQuoteStatusses");
                    cacheProvider.Remove("GetAllIsFinalSalesStatusses");
                    cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                }

                // Only the first match is deleted; if no row matches, nothing happens and no error
                // is raised. Further rows with the same user, status and key would remain.
                var toDelete = dataContext.StatusPermissions.Where(rp => rp.UserID == userID && rp.StatusID == StatusId && rp.SecurityKeyID == securitykeyId).FirstOrDefault();
                if (toDelete != null)
                {
                    Delete(toDelete);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from Delete, is logged with a fixed message and
                // rethrown.
                ErrorLogHandling error_log = new ErrorLogHandling();
                error_log.SaveError("", "System", "StatusPermissionRepository/DeleteStatusPermissionToUser", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Status Permission To User");
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as the user delete, with the row matched on GroupID; which cache keys are
        /// cleared depends only on securitykeyId.
        /// </summary>
        public void DeleteStatusPermissionToGroup(int groupID, int StatusId, int securitykeyId)
        {
            try
            {
                if (securitykeyId == 71)
                {
                    cacheProvider.Remove("GetAllIssueTrackerStatusses");
                    cacheProvider.Remove("GetAllIsFinalIssueTrackerStatusses");
                    cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                }
                if (securitykeyId == 35)
                {
                    cacheProvider.Remove("GetAllLeadStatusses");
                    cacheProvider.Remove("GetAllIsFinalLeadStatusses");
                    cacheProvider.Remove("GetAllNotFinalAndSuccesfulLeadStatusses");
                    cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                }
                if (securitykeyId == 141)
                {
                    cacheProvider.Remove("GetAllQuoteStatusses");
                    cacheProvider.Remove("GetAllNotFinalAndSuccesfulQuoteStatusses");
                    cacheProvider.Remove("GetAllIsFinalSalesStatusses");
                    cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                }

                // Example: groupID 3, StatusId 10 and securitykeyId 35 clear the four lead and
                // policy keys, then delete the first row with GroupID 3, StatusID 10 and
                // SecurityKeyID 35, if there is one.
                var toDelete = dataContext.StatusPermissions.Where(rp => rp.GroupID == groupID && rp.StatusID == StatusId && rp.SecurityKeyID == securitykeyId).FirstOrDefault();
                if (toDelete != null)
                {
                    Delete(toDelete);
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling error_log = new ErrorLogHandling();
                error_log.SaveError("", "System", "StatusPermissionRepository/DeleteStatusPermissionToGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Status Permission To Group");
                throw ex;
            }
        }

        /// <summary>
        /// Role variant, matched on RoleID; its parameters are non-nullable ints, so unlike
        /// AddStatusPermission there is no null owner case to handle.
        /// </summary>
        public void DeleteStatusPermissionToRole(int roleID, int StatusId, int securitykeyId)
        {
            try
            {
                if (securitykeyId == 71)
                {
                    cacheProvider.Remove("GetAllIssueTrackerStatusses");
                    cacheProvider.Remove("GetAllIsFinalIssueTrackerStatusses");
                    cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                }
                if (securitykeyId == 35)
                {
                    cacheProvider.Remove("GetAllLeadStatusses");
                    cacheProvider.Remove("GetAllIsFinalLeadStatusses");
                    cacheProvider.Remove("GetAllNotFinalAndSuccesfulLeadStatusses");
                    cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                }
                if (securitykeyId == 141)
                {
                    cacheProvider.Remove("GetAllQuoteStatusses");
                    cacheProvider.Remove("GetAllNotFinalAndSuccesfulQuoteStatusses");
                    cacheProvider.Remove("GetAllIsFinalSalesStatusses");
                    cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                }

                var toDelete = dataContext.StatusPermissions.Where(rp => rp.RoleID == roleID && rp.StatusID == StatusId && rp.SecurityKeyID == securitykeyId).FirstOrDefault();
                if (toDelete != null)
                {
                    Delete(toDelete);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and rethrown here, as in the other two deletes.
                ErrorLogHandling error_log = new ErrorLogHandling();
                error_log.SaveError("", "System", "ReportPermissionRepository/DeleteStatusPermissionToRole", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Status Permission To Role");
                throw ex;
            }
        }
    }
}
