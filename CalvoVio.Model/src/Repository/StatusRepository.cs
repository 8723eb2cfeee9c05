/*
 * Reads status rows through Entity Framework stored-procedure calls and maps each row into a
 * StatusModel, turning null module flags into false. The listing methods either run GetAllStatus,
 * which returns the highest Id first, or run GetAllStatusByModule with a fixed module string and
 * sort by Name. The single-status lookup reuses the full GetAllStatus result and filters it in
 * memory. Every query method logs a failure through ErrorLogHandling under its own method path and
 * then rethrows. Two private helpers keep one list of statuses per session user inside a single
 * cache entry per key.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using System.Data;
using CalvoVio.Model.DTO;
using System.Data.SqlClient;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Repository.Interface;

namespace CalvoVio.Model.Repository
{
    public partial class StatusRepository : BaseRepository<Status, CalvoVioDBContext>, IStatusRepository
    {
        #region Public Methods

        /// <summary>
        /// Get All Status
        /// </summary>
        public IList<StatusModel> GetAllStatus()
        {
            try
            {
                // ToList runs the procedure and loads every row before the projection, so mapping
                // and sorting happen in memory. The sort is by Id descending, so ids 3, 9 and 5
                // come back as 9, 5, 3.
                return (from log in dataContext.Status.SqlQuery("GetAllStatus").ToList() select new StatusModel
                {
                    // Each nullable module flag becomes false when its column is null, so a row
                    // with ModuleSales null reads as not part of Sales. SecurityKeyID,
                    // IsPolicyStatus, the dates and the other plain columns are copied without a
                    // default.
                    Id = log.Id,
                    IsFinal = log.IsFinal,
                    IsSuccesful = log.IsSuccesful,
                    ModuleProcessing = (log.ModuleProcessing == null) ? false : log.ModuleProcessing,
                    ModuleLeads = (log.ModuleLeads == null) ? false : log.ModuleLeads,
                    ModuleAdvisor = (log.ModuleAdvisor == null) ? false : log.ModuleAdvisor,
                    ModuleWebForms = (log.ModuleWebForms == null) ? false : log.ModuleWebForms,
                    ModuleTestFlows = (log.ModuleTestFlows == null) ? false : log.ModuleTestFlows,
                    ModuleIssueTracker = (log.ModuleIssueTracker == null) ? false : log.ModuleIssueTracker,
                    ModuleQuestionnaires = (log.ModuleQuestionnaires == null) ? false : log.ModuleQuestionnaires,
                    ModuleSales = (log.ModuleSales == null) ? false : log.ModuleSales,
                    SecurityKeyID = log.SecurityKeyID,
                    IsPolicyStatus = log.IsPolicyStatus,
                    ModuleSynergyPortal = log.ModuleSynergyPortal == null ? false : log.ModuleSynergyPortal,
                    CreatedAt = log.CreatedAt,
                    UpdatedAt = log.UpdatedAt,
                    Name = log.Name,
                    Color = log.Color,
                    IsActive = log.IsActive,
                    IsDeleted = log.IsDeleted
                }).OrderByDescending(st => st.Id).ToList();

            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrLog = new ErrorLogHandling();
                // Records the method path, the exception's stack trace and message, and a fixed
                // description before the exception leaves the method.
                objErrLog.SaveError("", "System", "StatusRepository/GetAllStatus", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Status");
                // Rethrows the caught exception, so the caller still sees the failure after it has
                // been logged.
                throw ex;
            }

        }

        #region All Status By Module
        /// <summary>
        /// Get All EDSN Statusses  
        /// </summary>
        public IList<StatusModel> GetAllEDSNStatusses()
        {
            try
            {
                // The procedure receives this module name as its only argument, and
                // GetAllStatusByModule decides which rows match. This method only maps and sorts
                // the result.
                string Module = "ModuleTestFlows";
                // Without an early ToList, SqlQuery runs nothing until the final ToList enumerates
                // it. That happens inside the try, so database errors are still caught and logged.
                // The module string is passed as parameter @p0, not spliced into the SQL text.
                return (from log in dataContext.Status.SqlQuery("GetAllStatusByModule @p0", Module) select new StatusModel
                {
                    // Uses the same null-to-false mapping as GetAllStatus. Only the order differs:
                    // the result is sorted by Name ascending with the default string comparer, so
                    // a status with a null Name would come first.
                    Id = log.Id,
                    IsFinal = log.IsFinal,
                    IsSuccesful = log.IsSuccesful,
                    ModuleProcessing = (log.ModuleProcessing == null) ? false : log.ModuleProcessing,
                    ModuleLeads = (log.ModuleLeads == null) ? false : log.ModuleLeads,
                    ModuleAdvisor = (log.ModuleAdvisor == null) ? false : log.ModuleAdvisor,
                    ModuleWebForms = (log.ModuleWebForms == null) ? false : log.ModuleWebForms,
                    ModuleTestFlows = (log.ModuleTestFlows == null) ? false : log.ModuleTestFlows,
                    ModuleIssueTracker = (log.ModuleIssueTracker == null) ? false : log.ModuleIssueTracker,
                    ModuleQuestionnaires = (log.ModuleQuestionnaires == null) ? false : log.ModuleQuestionnaires,
                    ModuleSales = (log.ModuleSales == null) ? false : log.ModuleSales,
                    SecurityKeyID = log.SecurityKeyID,
                    IsPolicyStatus = log.IsPolicyStatus,
                    ModuleSynergyPortal = log.ModuleSynergyPortal == null ? false : log.ModuleSynergyPortal,
                    CreatedAt = log.CreatedAt,
                    UpdatedAt = log.UpdatedAt,
                    Name = log.Name,
                    Color = log.Color,
                    IsActive = log.IsActive,
                    IsDeleted = log.IsDeleted
                }).OrderBy(s => s.Name).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "StatusRepository/GetAllEDSNStatusses", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllEDSNStatusses");
                // Rethrows after logging, so a failed lookup never comes back as an empty list.
                throw ex;
            }

        }

        /// <summary>
        /// Get All IsFinal Test Flow Statusses  
        /// </summary>
        public IList<StatusModel> GetAllIsFinalTestFlowStatusses()
        {
            try
            {
                // This module string differs from the one in GetAllEDSNStatusses. Which rows it
                // adds or drops is decided inside the procedure, not here.
                string Module = "ModuleTestFlowsWithFinal";
                return (from log in dataContext.Status.SqlQuery("GetAllStatusByModule @p0", Module) select new StatusModel
                {
                    // Maps the same set of fields as the other projections, only listed in another
                    // order. Initializer order has no effect on the resulting model.
                    Id = log.Id,
                    IsFinal = log.IsFinal,
                    IsSuccesful = log.IsSuccesful,
                    ModuleProcessing = (log.ModuleProcessing == null) ? false : log.ModuleProcessing,
                    ModuleLeads = (log.ModuleLeads == null) ? false : log.ModuleLeads,
                    ModuleAdvisor = (log.ModuleAdvisor == null) ? false : log.ModuleAdvisor,
                    ModuleIssueTracker = (log.ModuleIssueTracker == null) ? false : log.ModuleIssueTracker,
                    ModuleTestFlows = (log.ModuleTestFlows == null) ? false : log.ModuleTestFlows,
                    SecurityKeyID = log.SecurityKeyID,
                    ModuleWebForms = (log.ModuleWebForms == null) ? false : log.ModuleWebForms,
                    IsPolicyStatus = log.IsPolicyStatus,
                    ModuleSynergyPortal = log.ModuleSynergyPortal == null ? false : log.ModuleSynergyPortal,
                    CreatedAt = log.CreatedAt,
                    UpdatedAt = log.UpdatedAt,
                    Name = log.Name,
                    Color = log.Color,
                    IsActive = log.IsActive,
                    IsDeleted = log.IsDeleted,
                    ModuleQuestionnaires = (log.ModuleQuestionnaires == null) ? false : log.ModuleQuestionnaires,
                    ModuleSales = (log.ModuleSales == null) ? false : log.ModuleSales
                }).OrderBy(s => s.Name).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "StatusRepository/GetAllIsFinalTestFlowStatusses", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllIsFinalTestFlowStatusses");
                throw ex;
            }

        }

        /// <summary>
        /// Lists statuses for the processing module through the same procedure, mapping and Name
        /// sort as the test-flow lookups.
        /// </summary>
        public IList<StatusModel> GetAllProcessingITemStatusses()
        {
            try
            {
                // This string is passed unchanged to GetAllStatusByModule as @p0. Changing it
                // changes which procedure branch filters the rows.
                string Module = "ModuleProcessing";
                return (from log in dataContext.Status.SqlQuery("GetAllStatusByModule @p0", Module) select new StatusModel
                {
                    Id = log.Id,
                    IsFinal = log.IsFinal,
                    IsSuccesful = log.IsSuccesful,
                    ModuleProcessing = (log.ModuleProcessing == null) ? false : log.ModuleProcessing,
                    ModuleLeads = (log.ModuleLeads == null) ? false : log.ModuleLeads,
                    ModuleAdvisor = (log.ModuleAdvisor == null) ? false : log.ModuleAdvisor,
                    ModuleIssueTracker = (log.ModuleIssueTracker == null) ? false : log.ModuleIssueTracker,
                    ModuleTestFlows = (log.ModuleTestFlows == null) ? false : log.ModuleTestFlows,
                    SecurityKeyID = log.SecurityKeyID,
                    ModuleWebForms = (log.ModuleWebForms == null) ? false : log.ModuleWebForms,
                    ModuleQuestionnaires = (log.ModuleQuestionnaires == null) ? false : log.ModuleQuestionnaires,
                    ModuleSales = (log.ModuleSales == null) ? false : log.ModuleSales,
                    IsPolicyStatus = log.IsPolicyStatus,
                    ModuleSynergyPortal = log.ModuleSynergyPortal == null ? false : log.ModuleSynergyPortal,
                    CreatedAt = log.CreatedAt,
                    UpdatedAt = log.UpdatedAt,
                    Name = log.Name,
                    Color = log.Color,
                    IsActive = log.IsActive,
                    IsDeleted = log.IsDeleted
                }).OrderBy(s => s.Name).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrLog = new ErrorLogHandling();
                // The logged path names this method, so each failure in the log can be traced to
                // one module lookup.
                objErrLog.SaveError("", "System", "StatusRepository/GetAllProcessingITemStatusses", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllProcessingITemStatusses");
                throw ex;
            }
        }

        /// <summary>
        /// Processing-module counterpart of GetAllIsFinalTestFlowStatusses. Only the module string
        /// passed to the procedure differs.
        /// </summary>
        public IList<StatusModel> GetAllIsFinalProcessingITemStatusses()
        {
            try
            {
                // The with-final variant of ModuleProcessing. How rows are filtered by it is
                // decided by the procedure.
                string Module = "ModuleProcessingWithFinal";
                return (from log in dataContext.Status.SqlQuery("GetAllStatusByModule @p0", Module) select new StatusModel
                {
                    // Sorted by Name after mapping, the same as the other module lookups, so the
                    // procedure's own row order is not kept.
                    Id = log.Id,
                    IsFinal = log.IsFinal,
                    IsSuccesful = log.IsSuccesful,
                    ModuleProcessing = (log.ModuleProcessing == null) ? false : log.ModuleProcessing,
                    ModuleLeads = (log.ModuleLeads == null) ? false : log.ModuleLeads,
                    ModuleAdvisor = (log.ModuleAdvisor == null) ? false : log.ModuleAdvisor,
                    ModuleIssueTracker = (log.ModuleIssueTracker == null) ? false : log.ModuleIssueTracker,
                    ModuleTestFlows = (log.ModuleTestFlows == null) ? false : log.ModuleTestFlows,
                    SecurityKeyID = log.SecurityKeyID,
                    ModuleWebForms = (log.ModuleWebForms == null) ? false : log.ModuleWebForms,
                    ModuleQuestionnaires = (log.ModuleQuestionnaires == null) ? false : log.ModuleQuestionnaires,
                    ModuleSales = (log.ModuleSales == null) ? false : log.ModuleSales,
                    IsPolicyStatus = log.IsPolicyStatus,
                    ModuleSynergyPortal = log.ModuleSynergyPortal == null ? false : log.ModuleSynergyPortal,
                    CreatedAt = log.CreatedAt,
                    UpdatedAt = log.UpdatedAt,
                    Name = log.Name,
                    Color = log.Color,
                    IsActive = log.IsActive,
                    IsDeleted = log.IsDeleted
                }).OrderBy(s => s.Name).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrLog = new ErrorLogHandling();
                objErrLog.SaveError("", "System", "StatusRepository/GetAllIsFinalProcessingITemStatusses", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Is Final Processing ITem Statusses");
                throw ex;
            }

        }


        #endregion
        /// <summary>
        /// Get All Status By Status Id
        /// </summary>
        public StatusModel GetAllStatusByStatusId(int statusId)
        {
            try
            {
                // The Where runs on the materialized procedure result, so each lookup loads every
                // status row and filters by Id in memory. FirstOrDefault returns the first match
                // or null, so a statusId with no matching row, for example 0, gives null rather
                // than an exception.
                return (from log in dataContext.Status.SqlQuery("GetAllStatus").Where(log => log.Id == statusId).ToList() select new StatusModel
                {
                    // Uses the same mapping as GetAllStatus, so one status looks the same whether
                    // it comes from the list or from this lookup.
                    Id = log.Id,
                    IsFinal = log.IsFinal,
                    IsSuccesful = log.IsSuccesful,
                    ModuleProcessing = (log.ModuleProcessing == null) ? false : log.ModuleProcessing,
                    ModuleLeads = (log.ModuleLeads == null) ? false : log.ModuleLeads,
                    ModuleAdvisor = (log.ModuleAdvisor == null) ? false : log.ModuleAdvisor,
                    ModuleWebForms = (log.ModuleWebForms == null) ? false : log.ModuleWebForms,
                    ModuleTestFlows = (log.ModuleTestFlows == null) ? false : log.ModuleTestFlows,
                    ModuleIssueTracker = (log.ModuleIssueTracker == null) ? false : log.ModuleIssueTracker,
                    ModuleQuestionnaires = (log.ModuleQuestionnaires == null) ? false : log.ModuleQuestionnaires,
                    ModuleSales = (log.ModuleSales == null) ? false : log.ModuleSales,
                    SecurityKeyID = log.SecurityKeyID,
                    IsPolicyStatus = log.IsPolicyStatus,
                    ModuleSynergyPortal = log.ModuleSynergyPortal == null ? false : log.ModuleSynergyPortal,
                    CreatedAt = log.CreatedAt,
                    UpdatedAt = log.UpdatedAt,
                    Name = log.Name,
                    Color = log.Color,
                    IsActive = log.IsActive,
                    IsDeleted = log.IsDeleted
                }).FirstOrDefault();

            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrLog = new ErrorLogHandling();
                // Logged under this method's path before rethrowing. A statusId that matches no
                // row is not an error and is never logged here.
                objErrLog.SaveError("", "System", "StatusRepository/GetAllStatusByStatusId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Status By Status Id");
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// The session user's list from the cached entry under key, or null. The entry holds one
        /// list per user id, so removing the key clears every user's list.
        /// </summary>
        private List<StatusModel> GetCachedUserStatusses(string key)
        {
            // The as cast yields null both when the key is absent and when the entry holds some
            // other type. In either case the method returns null.
            var userLists = cacheProvider.Get(key) as ConcurrentDictionary<int, List<StatusModel>>;
            List<StatusModel> statusses = null;
            if (userLists != null)
            {
                // TryGetValue leaves statusses null when the current user has no list yet. An
                // entry holding other users' lists still gives null for this user.
                userLists.TryGetValue(Helper.SessionHelper.UserID, out statusses);
            }
            // Null means nothing is cached for this user under this key, so a caller has to load
            // the list and can store it with SetCachedUserStatusses.
            return statusses;
        }

        /// <summary>
        /// Stores the session user's list in the entry under key; a new entry lives 1440 minutes.
        /// </summary>
        private void SetCachedUserStatusses(string key, List<StatusModel> statusses)
        {
            // Reads the same entry as GetCachedUserStatusses, so a list stored here is the one the
            // getter finds for the same key and user.
            var userLists = cacheProvider.Get(key) as ConcurrentDictionary<int, List<StatusModel>>;
            if (userLists == null)
            {
                userLists = new ConcurrentDictionary<int, List<StatusModel>>();
                // A new empty dictionary is stored only when the entry is missing or of another
                // type. An existing dictionary is reused, so other users' lists stay in it.
                cacheProvider.Set(key, userLists, 1440);
            }
            // The indexer adds this user's list or replaces an earlier one. Lists under other user
            // ids are left as they are.
            userLists[Helper.SessionHelper.UserID] = statusses;
        }
    }
}
