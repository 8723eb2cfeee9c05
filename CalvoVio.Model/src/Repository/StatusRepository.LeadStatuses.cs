/*
 * Loads the lead-module statuses for the current user in two variants: every non-deleted one, or
 * only those not yet final. Each method first asks a cache helper for a list stored under its own
 * key. On a miss it runs the GetStatusBySecurityKeyID stored procedure with SessionHelper.UserID
 * and a fixed second argument, then filters and maps the rows to StatusModel in memory, sorts them
 * by Name and may store the result. Storing is skipped when CommanMethods.IsDisableCache returns
 * true or when the DisableCacheByKey app setting contains the method's key. Any failure is logged
 * through ErrorLogHandling and thrown again.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.Helper;
using System.Data.Entity.Validation;
using System.Configuration;
using System.Data.Entity;

namespace CalvoVio.Model.Repository
{
    public partial class StatusRepository : BaseRepository<DAL.Entity.Status, CalvoVioDBContext>, IStatusRepository
    {
        /// <summary>
        /// Returns non-deleted lead statuses sorted by Name, leaving out rows whose
        /// StatusPermissionId is 2 or 5; the list may come from the cache instead of the database.
        /// </summary>
        public IList<StatusModel> GetAllLeadStatusses()
        {
            var model = new List<StatusModel>();
            try
            {
                // The key is used both for the cache lookup and as the text searched for in
                // DisableCacheByKey, so renaming it changes both.
                var cacheKey = "";
                cacheKey = "GetAllLeadStatusses";
                bool disablecache = CommanMethods.IsDisableCache();
                // Both switches only decide whether a fresh list is stored; the lookup below runs
                // regardless, so a list cached earlier is still returned while caching is
                // disabled.
                var DisableCacheByKey = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // The cached entry holds one list per SessionHelper.UserID, so each user gets
                // their own list until it expires or the entry is removed.
                List<StatusModel> cachedModel = GetCachedUserStatusses(cacheKey);
                if (cachedModel != null)
                {
                    model = cachedModel;
                }
                else
                {
                    // SqlQuery binds the two arguments in order to @p0 and @p1, and the Where and
                    // Select after it run in memory over the returned rows rather than in SQL.
                    // Comparing the nullable ModuleLeads with true drops rows where it is null.
                    // The null-to-false mappings keep the model's module flags from being null.
                    var data = dataContext.GetStatusPermissions.SqlQuery("GetStatusBySecurityKeyID @p0,@p1", SessionHelper.UserID, 35).Where(log =>
                           (log.ModuleLeads == true && log.IsDeleted == false) &&
                           (log.StatusPermissionId != 2) && (log.StatusPermissionId != 5)
                    ).Select(log => new StatusModel()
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
                        IsPolicyStatus = log.IsPolicyStatus,
                        
                    }).ToList().OrderBy(s => s.Name);

                    // OrderBy is deferred, so this ToList is where the sort by Name actually runs,
                    // producing the list that is returned and cached.
                    model = data.ToList();

                    // Both sides are lowercased before Contains, so the test ignores case and
                    // matches any substring. For example, a setting of "Foo,getallleadstatusses"
                    // contains this key and nothing is stored, while a setting holding only
                    // "GetAllIsFinalLeadStatusses" does not contain it and does not block this
                    // method.
                    if ((!disablecache) && (!DisableCacheByKey.ToLower().Contains(cacheKey.ToLower())))
                        SetCachedUserStatusses(cacheKey, model);
                }

                return model;
            }
            catch (Exception ex)
            {
                // The error is saved with the method's path, stack trace and message, then
                // rethrown so callers still see the failure.
                var error = new ErrorLogHandling();
                error.SaveError("", "System", "StatusRepository/GetAllLeadStatusses", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Lead Statusses");
                throw ex;
            }
        }

        /// <summary>
        /// Same lookup as GetAllLeadStatusses, narrowed to statuses whose IsFinal is false, under a
        /// separate cache key so the two lists never overwrite each other.
        /// </summary>
        public IList<StatusModel> GetAllIsFinalLeadStatusses()
        {
            var model = new List<StatusModel>();
            try
            {
                var cacheKey = "";
                cacheKey = "GetAllIsFinalLeadStatusses";
                bool disablecache = CommanMethods.IsDisableCache();
                var DisableCacheByKey = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // One list per SessionHelper.UserID, as in GetAllLeadStatusses.
                List<StatusModel> cachedModel = GetCachedUserStatusses(cacheKey);
                if (cachedModel != null)
                {
                    model = cachedModel;
                }
                else
                {
                    // The filter differs from GetAllLeadStatusses only by IsFinal == false; keep
                    // the two mappings in step when StatusModel gains fields.
                    var data = dataContext.GetStatusPermissions.SqlQuery("GetStatusBySecurityKeyID @p0,@p1", SessionHelper.UserID, 35).Where(log =>
                           (log.ModuleLeads == true && log.IsFinal == false && log.IsDeleted == false) &&
                           (log.StatusPermissionId != 2) && (log.StatusPermissionId != 5)
                    ).Select(log => new StatusModel()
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
                        IsPolicyStatus = log.IsPolicyStatus,
                    }).ToList().OrderBy(s => s.Name);

                    model = data.ToList();

                    // Same case-insensitive substring test as in GetAllLeadStatusses, run against
                    // this method's own key.
                    if ((!disablecache) && (!DisableCacheByKey.ToLower().Contains(cacheKey.ToLower())))
                        SetCachedUserStatusses(cacheKey, model);
                }

                return model;
            }
            catch (Exception ex)
            {
                // Logged under this method's own path before rethrowing, so entries from the two
                // methods can be told apart.
                var error = new ErrorLogHandling();
                error.SaveError("", "System", "StatusRepository/GetAllIsFinalLeadStatusses", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All IsFinal Lead Statusses");
                throw ex;
            }
        }
    }
}
