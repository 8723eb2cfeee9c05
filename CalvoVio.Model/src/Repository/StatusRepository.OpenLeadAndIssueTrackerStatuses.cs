/*
 * Reads the lead and issue-tracker statuses visible to the session user, and soft-deletes a
 * status. Each getter first asks GetCachedUserStatusses for a list stored under a key equal to its
 * own method name. On a miss, it runs the GetStatusBySecurityKeyID stored procedure with the
 * session user id and a fixed number, then filters the rows in memory. It maps them to StatusModel
 * with null module flags turned into false, sorts by Name, and stores the result unless caching is
 * switched off. UpdateIsDeletedStatus marks one row deleted and removes the cache keys, including
 * the three these getters use, so later reads re-run the query.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;

namespace CalvoVio.Model.Repository
{
    public partial class StatusRepository : BaseRepository<Status, CalvoVioDBContext>, IStatusRepository
    {
        /// <summary>
        /// Gets all lead statusses that are not both final and succesful.
        /// </summary>
        public IList<StatusModel> GetAllNotFinalAndSuccesfulLeadStatusses()
        {
            IList<StatusModel> lstStatus = new List<StatusModel>();
            try
            {
                string stringcache = "";
                // This string is both the cache key and the text searched for in the
                // DisableCacheByKey setting, and it must match the key UpdateIsDeletedStatus
                // removes, so renaming it means changing all three places together.
                stringcache = "GetAllNotFinalAndSuccesfulLeadStatusses";
                // Both switches are read up front but only decide whether a freshly queried list
                // is stored; they do not stop the cache lookup below.
                bool IsdisableCache = CommanMethods.IsDisableCache();
                string disablecachebykey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // A null result counts as a miss and sends control to the stored procedure;
                // anything else is returned as is, without filtering again.
                List<StatusModel> cached = GetCachedUserStatusses(stringcache);
                if (cached != null)
                {
                    // The entry holds one list per user id, each built by ToList below, so both
                    // must stay the same type.
                    lstStatus = cached;

                    return lstStatus;
                }
                else
                {
                    // GetStatusBySecurityKeyID is called with the session user id and the value
                    // 35. The visible rows depend on that user, so the cache entry below keeps
                    // one list per user.
                    var abc = this.dataContext.GetStatusPermissions.SqlQuery("GetStatusBySecurityKeyID @p0,@p1", Model.Helper.SessionHelper.UserID, 35).ToList();


                    // A row is kept only if ModuleLeads is true (null fails), it is not deleted,
                    // its StatusPermissionId is neither 2 nor 5, and it is not both final and
                    // successful. For example, IsFinal true with IsSuccesful false passes, while
                    // true with true is dropped.
                    lstStatus = abc.Where(log => log.ModuleLeads == true && (log.IsFinal == false || log.IsSuccesful == false) && log.IsDeleted == false && log.StatusPermissionId != 2 && log.StatusPermissionId != 5).Select(log => new StatusModel()
                    {
                        Id = log.Id,
                        IsFinal = log.IsFinal,
                        IsSuccesful = log.IsSuccesful,
                        ModuleProcessing = log.ModuleProcessing == null ? false : log.ModuleProcessing,
                        ModuleLeads = log.ModuleLeads == null ? false : log.ModuleLeads,
                        ModuleIssueTracker = log.ModuleIssueTracker == null ? false : log.ModuleIssueTracker,
                        ModuleTestFlows = log.ModuleTestFlows == null ? false : log.ModuleTestFlows,
                        SecurityKeyID = log.SecurityKeyID,
                        ModuleAdvisor = log.ModuleAdvisor == null ? false : log.ModuleAdvisor,
                        ModuleWebForms = log.ModuleWebForms == null ? false : log.ModuleWebForms,
                        ModuleQuestionnaires = log.ModuleQuestionnaires == null ? false : log.ModuleQuestionnaires,
                        ModuleSales = log.ModuleSales == null ? false : log.ModuleSales,
                        ModuleSynergyPortal = log.ModuleSynergyPortal == null ? false : log.ModuleSynergyPortal,
                        CreatedAt = log.CreatedAt,
                        UpdatedAt = log.UpdatedAt,
                        Name = log.Name,
                        Color = log.Color,
                        IsActive = log.IsActive,
                        IsDeleted = log.IsDeleted,
                        IsPolicyStatus = log.IsPolicyStatus
                    }).OrderBy(s => s.Name).ToList();

                    // The list is stored only if caching is on globally and the setting does not
                    // contain this key, compared case-insensitively as a substring. For example, a
                    // setting of "getallnotfinalandsuccesfulleadstatusses" makes every call query
                    // the database.
                    if (!IsdisableCache && !(!String.IsNullOrEmpty(disablecachebykey) && disablecachebykey.ToLower().Contains(stringcache.ToLower())))
                    {
                        // The cast succeeds because lstStatus was just built by ToList, so its
                        // runtime type is List<StatusModel>.
                        SetCachedUserStatusses(stringcache, (List<StatusModel>)lstStatus);
                    }
                    return lstStatus;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errhndl = new ErrorLogHandling();
                // The stack trace and message are logged under this method's path before the
                // exception is rethrown, so callers still see the failure.
                errhndl.SaveError("", "System", "StatusRepository/GetAllNotFinalAndSuccesfulLeadStatusses", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Not Final And Succesful Lead Statusses");
                throw ex;
            }

        }

        /// <summary>
        /// Gets all issue tracker statusses.
        /// </summary>
        public IList<StatusModel> GetAllIssueTrackerStatusses()
        {
            IList<StatusModel> lstStatus = new List<StatusModel>();
            try
            {
                string stringcache = "";
                stringcache = "GetAllIssueTrackerStatusses";
                bool IsdisableCache = CommanMethods.IsDisableCache();
                string disablecachebykey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                List<StatusModel> cached = GetCachedUserStatusses(stringcache);
                if (cached != null)
                {
                    lstStatus = cached;

                    return lstStatus;
                }
                else
                {
                    // Same procedure as the lead getter, but with the number 71 instead of 35; the
                    // number is passed through unchanged.
                    var abc = this.dataContext.GetStatusPermissions.SqlQuery("GetStatusBySecurityKeyID @p0,@p1", Model.Helper.SessionHelper.UserID, 71).ToList();


                    // Keeps every non-deleted row with ModuleIssueTracker true, final or not,
                    // except those with StatusPermissionId 2 or 5.
                    lstStatus = abc.Where(log => log.ModuleIssueTracker == true && log.IsDeleted == false && log.StatusPermissionId != 2 && log.StatusPermissionId != 5).Select(log => new StatusModel()
                    {
                        Id = log.Id,
                        IsFinal = log.IsFinal,
                        IsSuccesful = log.IsSuccesful,
                        ModuleProcessing = log.ModuleProcessing == null ? false : log.ModuleProcessing,
                        ModuleLeads = log.ModuleLeads == null ? false : log.ModuleLeads,
                        ModuleIssueTracker = log.ModuleIssueTracker == null ? false : log.ModuleIssueTracker,
                        ModuleTestFlows = log.ModuleTestFlows == null ? false : log.ModuleTestFlows,
                        SecurityKeyID = log.SecurityKeyID,
                        ModuleAdvisor = log.ModuleAdvisor == null ? false : log.ModuleAdvisor,
                        ModuleWebForms = log.ModuleWebForms == null ? false : log.ModuleWebForms,
                        ModuleQuestionnaires = log.ModuleQuestionnaires == null ? false : log.ModuleQuestionnaires,
                        ModuleSales = log.ModuleSales == null ? false : log.ModuleSales,
                        ModuleSynergyPortal = log.ModuleSynergyPortal == null ? false : log.ModuleSynergyPortal,
                        CreatedAt = log.CreatedAt,
                        UpdatedAt = log.UpdatedAt,
                        Name = log.Name,
                        Color = log.Color,
                        IsActive = log.IsActive,
                        IsDeleted = log.IsDeleted,
                        IsPolicyStatus = log.IsPolicyStatus
                    }).OrderBy(s => s.Name).ToList();

                    // The caching rule is the same as in the lead getter, checked against this
                    // method's own key.
                    if (!IsdisableCache && !(!String.IsNullOrEmpty(disablecachebykey) && disablecachebykey.ToLower().Contains(stringcache.ToLower())))
                    {
                        SetCachedUserStatusses(stringcache, (List<StatusModel>)lstStatus);
                    }
                    return lstStatus;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errhndl = new ErrorLogHandling();
                // The message is logged and the exception rethrown, so an empty list is never
                // returned in place of an error.
                errhndl.SaveError("", "System", "StatusRepository/GetAllIssueTrackerStatusses", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Issue Tracker Statusses");
                throw ex;
            }

        }

        /// <summary>
        /// Gets all issue tracker statusses that are not final.
        /// </summary>
        public IList<StatusModel> GetAllIsFinalIssueTrackerStatusses()
        {
            IList<StatusModel> lstStatus = new List<StatusModel>();
            try
            {
                string stringcache = "";
                stringcache = "GetAllIsFinalIssueTrackerStatusses";
                bool IsdisableCache = CommanMethods.IsDisableCache();
                string disablecachebykey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                List<StatusModel> cached = GetCachedUserStatusses(stringcache);
                if (cached != null)
                {
                    lstStatus = cached;

                    return lstStatus;
                }
                else
                {
                    // Same call and arguments as GetAllIssueTrackerStatusses; only the in-memory
                    // filter below differs.
                    var abc = this.dataContext.GetStatusPermissions.SqlQuery("GetStatusBySecurityKeyID @p0,@p1", Model.Helper.SessionHelper.UserID, 71).ToList();


                    // The filter is that of GetAllIssueTrackerStatusses plus IsFinal == false, so
                    // final issue-tracker statuses are left out of this list.
                    lstStatus = abc.Where(log => log.ModuleIssueTracker == true && log.IsFinal == false && log.IsDeleted == false && log.StatusPermissionId != 2 && log.StatusPermissionId != 5).Select(log => new StatusModel()
                    {
                        Id = log.Id,
                        IsFinal = log.IsFinal,
                        IsSuccesful = log.IsSuccesful,
                        ModuleProcessing = log.ModuleProcessing == null ? false : log.ModuleProcessing,
                        ModuleLeads = log.ModuleLeads == null ? false : log.ModuleLeads,
                        ModuleIssueTracker = log.ModuleIssueTracker == null ? false : log.ModuleIssueTracker,
                        ModuleTestFlows = log.ModuleTestFlows == null ? false : log.ModuleTestFlows,
                        SecurityKeyID = log.SecurityKeyID,
                        ModuleAdvisor = log.ModuleAdvisor == null ? false : log.ModuleAdvisor,
                        ModuleWebForms = log.ModuleWebForms == null ? false : log.ModuleWebForms,
                        ModuleQuestionnaires = log.ModuleQuestionnaires == null ? false : log.ModuleQuestionnaires,
                        ModuleSales = log.ModuleSales == null ? false : log.ModuleSales,
                        ModuleSynergyPortal = log.ModuleSynergyPortal == null ? false : log.ModuleSynergyPortal,
                        CreatedAt = log.CreatedAt,
                        UpdatedAt = log.UpdatedAt,
                        Name = log.Name,
                        Color = log.Color,
                        IsActive = log.IsActive,
                        IsDeleted = log.IsDeleted,
                        IsPolicyStatus = log.IsPolicyStatus
                    }).OrderBy(s => s.Name).ToList();

                    // The key is checked separately from GetAllIssueTrackerStatusses, so either
                    // list can have caching disabled on its own.
                    if (!IsdisableCache && !(!String.IsNullOrEmpty(disablecachebykey) && disablecachebykey.ToLower().Contains(stringcache.ToLower())))
                    {
                        SetCachedUserStatusses(stringcache, (List<StatusModel>)lstStatus);
                    }
                    return lstStatus;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errhndl = new ErrorLogHandling();
                errhndl.SaveError("", "System", "StatusRepository/GetAllIsFinalIssueTrackerStatusses", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Is Final Issue Tracker Statusses");
                throw ex;
            }

        }

        /// <summary>
        /// Soft-deletes a status by setting IsDeleted instead of removing the row, then clears the
        /// cached status lists. It returns true on success; otherwise it throws after logging, so
        /// it never returns false.
        /// </summary>
        public bool UpdateIsDeletedStatus(int statusId)
        {
            try
            {
                // An unknown id leaves sen null, so the next line throws, and the catch logs and
                // rethrows.
                Status sen = dataContext.Status.FirstOrDefault(s => s.Id == statusId);
                sen.IsDeleted = true;
                // The saved flag only takes effect in the getters after their cache entries are
                // gone, because each getter filters on IsDeleted only when it queries.
                Update(sen);

                //Remove the cache if the data is updated in db
                cacheProvider.Remove("GetAllLeadStatusses");
                cacheProvider.Remove("GetAllIsFinalLeadStatusses");
                // This is the key of the lead getter in this file. A list cached before the
                // deletion still holds the deleted status, because the IsDeleted filter ran when
                // that list was built.
                cacheProvider.Remove("GetAllNotFinalAndSuccesfulLeadStatusses");

                cacheProvider.Remove("GetAllIsFinalPolicyStatusses");

                cacheProvider.Remove("GetAllQuoteStatusses");
                cacheProvider.Remove("GetAllNotFinalAndSuccesfulQuoteStatusses");

                cacheProvider.Remove("GetAllIsFinalSalesStatusses");

                // These two keys are the ones read by the issue-tracker getters above. Removing
                // them makes the next call re-run GetStatusBySecurityKeyID and drop the
                // now-deleted row.
                cacheProvider.Remove("GetAllIssueTrackerStatusses");
                cacheProvider.Remove("GetAllIsFinalIssueTrackerStatusses");
                // The keys are removed only after Update has returned. If Update throws, the catch
                // is reached first and the cache entries stay as they were.
                return true;

            }
            catch (Exception ex)
            {
                ErrorLogHandling errhndl = new ErrorLogHandling();
                // The log entry is written in the same way as in the getters, then the exception
                // is rethrown to the caller.
                errhndl.SaveError("", "System", "StatusRepository/UpdateIsDeletedStatus", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted Status");
                throw ex;
            }
        }

        /// <summary>
        /// Determines whether [is status ID exists] [the specified status ID].
        /// </summary>
        public bool IsStatusIDExists(int statusId)
        {
            // The predicate tests Id only and adds no IsDeleted condition, so any row that this id
            // matches satisfies it.
            return this.GetifAny(st => st.Id == statusId);
        }
    }
}
