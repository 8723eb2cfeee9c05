/*
 * Builds the sales-module status lists for the signed-in user and checks whether one status is
 * final. The three list methods follow the same path. Each first tries the per-user cache under
 * its own key. On a miss it runs the GetStatusBySecurityKeyID procedure with the user id and 141,
 * then filters and maps the rows to StatusModel, sorted by name. It caches the result unless
 * caching is turned off. The final check reads the Status table directly and skips both the cache
 * and the procedure. Every method logs a failure and then rethrows it.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public partial class StatusRepository : BaseRepository<Status, CalvoVioDBContext>, IStatusRepository
    {
        /// <summary>
        /// Returns the sales-module statuses visible to the signed-in user, ordered by name.
        /// Permission ids 2 and 5 are excluded, while a null permission id is kept. Cached per
        /// user under the key the status edits clear.
        /// </summary>
        public IList<StatusModel> GetAllQuoteStatusses()
        {
            try
            {
                var statusses = new List<StatusModel>();

                // The same key is both the cache key and the name looked up in the
                // DisableCacheByKey setting, so renaming it changes both at once.
                string key = "GetAllQuoteStatusses";
                bool IsDisableCache = CommanMethods.IsDisableCache();
                // When caching is on, this setting must be present. It is lowered without a null
                // check below, so a missing value throws and lands in the catch block.
                string cacheKeys = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // Null means a cache miss. A cached empty list is not null, so it is returned as
                // is and the database is not queried again.
                statusses = GetCachedUserStatusses(key);
                if (statusses != null)
                {
                    return statusses;
                }
                // The procedure's rows come back as a plain sequence, so this Where runs in
                // memory. Only rows with ModuleSales exactly true pass. A permission id of 2 or 5
                // is dropped, while 3 or null is kept.
                var GetStatus = dataContext.GetStatusPermissions.SqlQuery("GetStatusBySecurityKeyID @p0,@p1", SessionHelper.UserID, 141).Where(log => (log.ModuleSales == true) && (log.StatusPermissionId != 2 || log.StatusPermissionId == null) && (log.StatusPermissionId != 5 || log.StatusPermissionId == null));
                // Nullable module flags become false when null. IsFinal, IsSuccesful and
                // IsPolicyStatus are copied unchanged.
                statusses = GetStatus.Select(log => new StatusModel
                {
                    Id = log.Id,
                    IsFinal = log.IsFinal,
                    IsSuccesful = log.IsSuccesful,
                    ModuleProcessing = log.ModuleProcessing ?? false,
                    ModuleLeads = log.ModuleLeads ?? false,
                    ModuleAdvisor = log.ModuleAdvisor ?? false,
                    ModuleIssueTracker = log.ModuleIssueTracker ?? false,
                    ModuleTestFlows = log.ModuleTestFlows ?? false,
                    SecurityKeyID = log.SecurityKeyID,
                    ModuleWebForms = log.ModuleWebForms ?? false,
                    ModuleQuestionnaires = log.ModuleQuestionnaires ?? false,
                    ModuleSales = log.ModuleSales ?? false,
                    IsPolicyStatus = log.IsPolicyStatus,
                    ModuleSynergyPortal = log.ModuleSynergyPortal ?? false,
                    CreatedAt = log.CreatedAt,
                    UpdatedAt = log.UpdatedAt,
                    Name = log.Name,
                    Color = log.Color,
                    IsActive = log.IsActive,
                    IsDeleted = log.IsDeleted
                }).OrderBy(s => s.Name).ToList();

                // The check short-circuits, so when caching is globally disabled the setting
                // string is never read. Otherwise the key is matched case-insensitively as a
                // substring. A setting of "getallquotestatusses,Other" therefore skips caching for
                // this method.
                if (IsDisableCache == false && !cacheKeys.ToLower().Contains(key.ToLower()))
                {
                    SetCachedUserStatusses(key, statusses);
                }
                return statusses;
            }
            catch (Exception exception)
            {
                // The error is saved with its stack trace and message before being thrown again,
                // so the caller still receives the failure.
                ErrorLogHandling errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "StatusRepository/GetAllQuoteStatusses", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Quote Statusses");
                throw exception;
            }
        }

        public IList<StatusModel> GetAllNotFinalAndSuccesfulQuoteStatusses()
        {
            try
            {

                var statusses = new List<StatusModel>();

                string key = "";
                // This key differs from the other two methods' keys, so each filtered list is
                // cached separately for the same user.
                key = "GetAllNotFinalAndSuccesfulQuoteStatusses";
                bool IsDisableCache = CommanMethods.IsDisableCache();
                string cacheKeys = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // The lists are cached per user id inside the one entry under the key that the
                // status edits clear, so each user gets the list built for that user until it
                // expires or is cleared.
                statusses = GetCachedUserStatusses(key);
                if (statusses != null)
                {
                    return statusses;
                }
                // A status is kept unless it is both final and successful. For example, final but
                // unsuccessful is kept, not final but successful is kept, and final and successful
                // is dropped. The sales-module and permission filters are the same as in the full
                // list.
                var GetStatus = dataContext.GetStatusPermissions.SqlQuery("GetStatusBySecurityKeyID @p0,@p1", SessionHelper.UserID, 141).Where(log => (log.ModuleSales == true) && (log.IsFinal == false || log.IsSuccesful == false) && (log.StatusPermissionId != 2 || log.StatusPermissionId == null) && (log.StatusPermissionId != 5 || log.StatusPermissionId == null));
                statusses = GetStatus.Select(log => new StatusModel
                {
                    Id = log.Id,
                    IsFinal = log.IsFinal,
                    IsSuccesful = log.IsSuccesful,
                    ModuleProcessing = log.ModuleProcessing ?? false,
                    ModuleLeads = log.ModuleLeads ?? false,
                    ModuleAdvisor = log.ModuleAdvisor ?? false,
                    ModuleIssueTracker = log.ModuleIssueTracker ?? false,
                    ModuleTestFlows = log.ModuleTestFlows ?? false,
                    SecurityKeyID = log.SecurityKeyID,
                    ModuleWebForms = log.ModuleWebForms ?? false,
                    ModuleQuestionnaires = log.ModuleQuestionnaires ?? false,
                    ModuleSales = log.ModuleSales ?? false,
                    IsPolicyStatus = log.IsPolicyStatus,
                    ModuleSynergyPortal = log.ModuleSynergyPortal ?? false,
                    CreatedAt = log.CreatedAt,
                    UpdatedAt = log.UpdatedAt,
                    Name = log.Name,
                    Color = log.Color,
                    IsActive = log.IsActive,
                    IsDeleted = log.IsDeleted
                }).OrderBy(s => s.Name).ToList();



                // The same rule as the other list methods applies: caching happens only when it is
                // globally enabled and this key is not listed in DisableCacheByKey.
                if (IsDisableCache == false && !cacheKeys.ToLower().Contains(key.ToLower()))
                {
                    SetCachedUserStatusses(key, statusses);
                }
                return statusses;

            }
            catch (Exception exception)
            {
                // The failure is logged under this method's own name so it can be told apart from
                // the other list methods in the error log.
                ErrorLogHandling errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "StatusRepository/GetAllNotFinalAndSuccesfulQuoteStatusses", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Not Final And Succesful Quote Statusses");
                throw exception;
            }
        }

        public IList<StatusModel> GetAllIsFinalSalesStatusses()
        {
            try
            {

                var statusses = new List<StatusModel>();

                string key = "";
                key = "GetAllIsFinalSalesStatusses";
                bool IsDisableCache = CommanMethods.IsDisableCache();
                string cacheKeys = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                statusses = GetCachedUserStatusses(key);
                if (statusses != null)
                {
                    return statusses;
                }
                // Only statuses with IsFinal false pass, whatever their IsSuccesful value, so
                // every final status is left out of this list.
                var GetStatus = dataContext.GetStatusPermissions.SqlQuery("GetStatusBySecurityKeyID @p0,@p1", SessionHelper.UserID, 141).Where(log => (log.ModuleSales == true) && log.IsFinal == false && (log.StatusPermissionId != 2 || log.StatusPermissionId == null) && (log.StatusPermissionId != 5 || log.StatusPermissionId == null));
                statusses = GetStatus.Select(log => new StatusModel
                {
                    Id = log.Id,
                    IsFinal = log.IsFinal,
                    IsSuccesful = log.IsSuccesful,
                    ModuleProcessing = log.ModuleProcessing ?? false,
                    ModuleLeads = log.ModuleLeads ?? false,
                    ModuleAdvisor = log.ModuleAdvisor ?? false,
                    ModuleIssueTracker = log.ModuleIssueTracker ?? false,
                    ModuleTestFlows = log.ModuleTestFlows ?? false,
                    SecurityKeyID = log.SecurityKeyID,
                    ModuleWebForms = log.ModuleWebForms ?? false,
                    ModuleQuestionnaires = log.ModuleQuestionnaires ?? false,
                    ModuleSales = log.ModuleSales ?? false,
                    IsPolicyStatus = log.IsPolicyStatus,
                    ModuleSynergyPortal = log.ModuleSynergyPortal ?? false,
                    CreatedAt = log.CreatedAt,
                    UpdatedAt = log.UpdatedAt,
                    Name = log.Name,
                    Color = log.Color,
                    IsActive = log.IsActive,
                    IsDeleted = log.IsDeleted
                }).OrderBy(s => s.Name).ToList();



                // A list built on a miss is stored only if caching is allowed. Otherwise the next
                // call runs the procedure again.
                if (IsDisableCache == false && !cacheKeys.ToLower().Contains(key.ToLower()))
                {
                    SetCachedUserStatusses(key, statusses);
                }
                return statusses;

            }
            catch (Exception exception)
            {
                ErrorLogHandling errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "StatusRepository/GetAllIsFinalSalesStatusses", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Is Final Sales Statusses");
                throw exception;
            }
        }

        /// <summary>
        /// Returns true only when a Status row with this id exists and has IsFinal true. An unknown
        /// id returns false, the same as a non-final one. No user permission or sales-module filter
        /// applies here.
        /// </summary>
        public bool GetAllIsFinalInQuoteDetail(int id)
        {
            try
            {
                bool isFinal = false;
                // The id and IsFinal conditions are combined in one query, so a missing row and a
                // non-final row both give null.
                Status status = dataContext.Status.Where(s => s.Id == id && s.IsFinal == true).FirstOrDefault();
                if (status != null)
                {
                    isFinal = true;
                }
                else
                {
                    isFinal = false;
                }

                return isFinal;

            }
            catch (Exception exception)
            {
                // The error is logged under this method's name and then rethrown, so a database
                // failure is not reported as a non-final status.
                ErrorLogHandling errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "StatusRepository/GetAllIsFinalInQuoteDetail", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Is Final In Quote Detail");
                throw exception;
            }
        }
    }
}
