/*
 * Reads and writes lead source action rows through the Entity Framework context inherited from
 * BaseRepository, mapping entities to LeadSourceActionModel objects for callers. The two list
 * reads look in the cache under a key equal to their own method name. On a miss they query the
 * database and store the result, unless caching is turned off globally or for that key in the
 * DisableCacheByKey app setting. Every write that changes a row removes both list keys, so the
 * next list read goes back to the database. Each public method logs any exception through
 * ErrorLogHandling under its own source path and then rethrows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using Newtonsoft.Json.Linq;
using CalvoVio.DAL;
using Newtonsoft.Json;
using CalvoVio.ErrorHanddling;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Validation;
using System.Configuration;
namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Builds on the generic BaseRepository, whose dataContext, GetBy, AddNew and Update are used
    /// below, and fulfils ILeadSourceActionRepository.
    /// </summary>
    public class LeadSourceActionRepository : BaseRepository<LeadSourceAction, CalvoVioDBContext>, ILeadSourceActionRepository
    {
        /// <summary>
        /// Cache shared by the two list reads; its keys are the literal strings
        /// GetAllLeadSourceAction and GetAllActiveLeadSourceAction, and every write removes them by
        /// the same strings, so renaming a key means changing it in every method at once.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();
        #region Public Methods

        /// <summary>
        /// @Description     : Method to Get LeadSourceActions
        /// @createdDate     : 10/9/16
        /// </summary>
        /// <returns>leadSourceAction</returns>
        public LeadSourceActionModel GetLeadSourceActionByLeadSourceActionID(int leadSourceActionId)
        {
            LeadSourceActionModel leadSourceAction;
            try
            {

                // Looks up one row by ID without filtering on IsDeleted, so a soft-deleted row is
                // still returned with IsDeleted true; the projection runs in SQL, and
                // FirstOrDefault yields null when no row has that ID.
                leadSourceAction = dataContext.LeadSourceActions.Where(lsa => lsa.LeadSourceActionID == leadSourceActionId).Select(
                lsa => new LeadSourceActionModel
                {
                    LeadSourceActionID = lsa.LeadSourceActionID,
                    ActionActive = lsa.ActionActive,
                    ActionDescription = lsa.ActionDescription,
                    CreatedAt = lsa.CreatedAt,
                    CreatedUser = lsa.CreatedUser,
                    UpdatedAt = lsa.UpdatedAt,
                    UpdatedUser = lsa.UpdatedUser,
                    IsDeleted=lsa.IsDeleted

                }).FirstOrDefault();


            }
            catch (Exception exception)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // Logs with an empty first argument and System as the user, then rethrows so the
                // caller still sees the failure.
                errorLogHandling.SaveError("", "System", "LeadSourceActionRepository/GetLeadSourceActionByLeadSourceActionID", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get Lead Source Action By Lead Source Action ID");
                throw exception;

            }
            // Null when no row matched, which callers must check before use.
            return leadSourceAction;

        }

        /// <summary>
        /// @Description     : Method to Get All LeadSourceActions
        /// @createdDate     : 12/4/16
        /// </summary>
        /// <returns>leadSourceAction</returns>
        public IList<LeadSourceActionModel> GetAllLeadSourceAction()
        {
            // Starts empty, but every path either returns a cached or queried list or rethrows, so
            // this initial value is never returned.
            List<LeadSourceActionModel> leadSourceActions = new List<LeadSourceActionModel>();
            try
            {

                string key = "";
                key = "GetAllLeadSourceAction";
                // Both flags are read before the cache lookup but only guard the Set below, so an
                // entry already in the cache is returned even while caching is disabled.
                bool IsCacheDisabled = CommanMethods.IsDisableCache();
                // The setting is matched by a case-insensitive substring test against the whole
                // string, so any text in it that contains this key turns caching off for this
                // list.
                string DisableCacheKeys = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                if (cacheProvider.IsSet(key))
                {
                    leadSourceActions = (List<LeadSourceActionModel>)cacheProvider.Get(key);
                    return leadSourceActions;
                }

                // Keeps rows whose IsDeleted is false, inactive ones included, and sorts them by
                // ActionDescription inside the database query.
                leadSourceActions = dataContext.LeadSourceActions.Where(lsa => lsa.IsDeleted == false).Select(
                lsa => new LeadSourceActionModel
                {
                    LeadSourceActionID = lsa.LeadSourceActionID,
                    ActionActive = lsa.ActionActive,
                    ActionDescription = lsa.ActionDescription,
                    CreatedAt = lsa.CreatedAt,
                    CreatedUser = lsa.CreatedUser,
                    UpdatedAt = lsa.UpdatedAt,
                    UpdatedUser = lsa.UpdatedUser,
                    IsDeleted = lsa.IsDeleted

                }).OrderBy(l => l.ActionDescription).ToList();
                // Stores the list only when neither the global flag nor the per-key setting
                // disables caching; 1440 is passed as the CacheProvider expiry argument.
                if (!IsCacheDisabled && !DisableCacheKeys.ToLower().Contains(key.ToLower()))
                {
                    cacheProvider.Set(key, leadSourceActions, 1440);
                }
                return leadSourceActions;
            }
            catch (Exception exception)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "LeadSourceActionRepository/GetAllLeadSourceAction", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Lead Source Action");
                throw exception;

            }

        }

        /// <summary>
        /// @Description     : Method to create new LeadSourceAction
        /// @createdDate     : 10/9/16
        /// </summary>
        /// <returns>int</returns>
        public int AddNewLeadSourceAction(LeadSourceActionModel leadSourceActionModel)
        {
            CalvoVio.DAL.Entity.LeadSourceAction leadSourceAction = new CalvoVio.DAL.Entity.LeadSourceAction();
            try
            {
                // Copies the caller's ID, description, active flag and user fields, while
                // CreatedAt is stamped with local server time and IsDeleted is forced to false
                // whatever the model says; UpdatedAt is left unset.
                leadSourceAction.LeadSourceActionID = leadSourceActionModel.LeadSourceActionID;
                leadSourceAction.ActionActive = leadSourceActionModel.ActionActive;
                leadSourceAction.ActionDescription = leadSourceActionModel.ActionDescription;
                leadSourceAction.CreatedUser = leadSourceActionModel.CreatedUser;
                leadSourceAction.CreatedAt = DateTime.Now;
                leadSourceAction.UpdatedUser = leadSourceActionModel.UpdatedUser;
                leadSourceAction.IsDeleted = false;
                this.AddNew(leadSourceAction);
                // Both list caches are cleared after the add so the new row appears in the next
                // list read.
                cacheProvider.Remove("GetAllLeadSourceAction");
                cacheProvider.Remove("GetAllActiveLeadSourceAction");

                // Returns the ID as it stands on the entity after AddNew has handled it.
                return leadSourceAction.LeadSourceActionID;

            }
            catch (DbEntityValidationException dbEntityValidationException)
            {
                string errMsg = string.Empty;

                // Builds the log text from a header naming the entity type and its tracking state,
                // followed by one line per failing property with its validation message.
                foreach (var eve in dbEntityValidationException.EntityValidationErrors)
                {
                    errMsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errMsg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "LeadSourceActionRepository/AddNewLeadSourceAction", dbEntityValidationException.StackTrace.ToString(),
                    dbEntityValidationException.Message.ToString(), errMsg);
                throw dbEntityValidationException;
            }
            catch (Exception exception)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "LeadSourceActionRepository/AddNewLeadSourceAction", exception.StackTrace.ToString(),
                    exception.Message.ToString(), "Error generating at Add New Lead Source Action");
                throw exception;

            }

        }

        /// <summary>
        /// @Description     : Method to UpdateLeadSourceAction
        /// @createdDate     : 10/9/16
        /// </summary>
        /// <returns>bool</returns>
        public bool UpdateLeadSourceAction(LeadSourceActionModel leadSourceActionModel)
        {
            try
            {
                // Loads the tracked entity for the model's ID; if none exists, the null result
                // fails on the next line and lands in the general catch, which logs and rethrows.
                CalvoVio.DAL.Entity.LeadSourceAction leadSourceAction = dataContext.LeadSourceActions.FirstOrDefault(leadaction => leadaction.LeadSourceActionID == leadSourceActionModel.LeadSourceActionID);
                leadSourceAction.LeadSourceActionID = leadSourceActionModel.LeadSourceActionID;
                leadSourceAction.ActionActive = leadSourceActionModel.ActionActive;
                leadSourceAction.ActionDescription = leadSourceActionModel.ActionDescription;
                // Fields are overwritten from the model, CreatedUser included, and IsDeleted is
                // reset to false, so updating a soft-deleted row brings it back into
                // GetAllLeadSourceAction; CreatedAt keeps its stored value.
                leadSourceAction.CreatedUser = leadSourceActionModel.CreatedUser;
                leadSourceAction.UpdatedAt = DateTime.Now;
                leadSourceAction.UpdatedUser = leadSourceActionModel.UpdatedUser;
                leadSourceAction.IsDeleted = false;
                this.Update(leadSourceAction);
                cacheProvider.Remove("GetAllLeadSourceAction");
                cacheProvider.Remove("GetAllActiveLeadSourceAction");

                // True whenever no exception was thrown; failures never return false here, they
                // propagate.
                return true;
            }
            catch (DbEntityValidationException dbEntityValidationException)
            {
                string errMsg = string.Empty;

                foreach (var eve in dbEntityValidationException.EntityValidationErrors)
                {
                    errMsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errMsg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "LeadSourceActionRepository/UpdateLeadSourceAction", dbEntityValidationException.StackTrace.ToString(),
                    dbEntityValidationException.Message.ToString(), errMsg);
                throw dbEntityValidationException;
            }
            catch (Exception exception)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "LeadSourceActionRepository/UpdateLeadSourceAction", exception.StackTrace.ToString(),
                    exception.Message.ToString(), "Error generating at Update_FlexChartSetting Lead Source Action");
                throw exception;

            }
        }

        /// <summary>
        /// @Description     : Method to Delete 
        /// @createdDate     : 10/9/16
        /// </summary>
        /// <returns>bool</returns>
        public bool DeleteLeadSourceAction(int leadSourceActionId)
        {
            try
            {

                // GetBy from the base class finds the row; an unknown ID returns false without
                // touching the cache.
                LeadSourceAction leadsourceaction = GetBy(lsa => lsa.LeadSourceActionID == leadSourceActionId);
                if (leadsourceaction != null)
                {

                    // The soft delete is allowed only while no Lead references this action; one
                    // matching Lead is enough to block it.
                    var data = dataContext.Leads.Where(lsa => lsa.LeadSourceActionID == leadsourceaction.LeadSourceActionID).FirstOrDefault();
                    if (data == null)
                    {
                        // Marks the row both inactive and deleted, unlike
                        // UpdateIsDeletedLeadSourceAction, which sets only IsDeleted.
                        leadsourceaction.ActionActive = false;
                        leadsourceaction.IsDeleted = true;
                        this.Update(leadsourceaction);
                        cacheProvider.Remove("GetAllLeadSourceAction");
                        cacheProvider.Remove("GetAllActiveLeadSourceAction");
                        return true;
                    }
                    else
                    {
                        // When blocked, nothing is written, yet the list caches are still cleared,
                        // and false tells the caller the row stays.
                        cacheProvider.Remove("GetAllLeadSourceAction");
                        cacheProvider.Remove("GetAllActiveLeadSourceAction");
                        return false;
                    }
                }
                else
                {
                    return false;
                }

            }
            catch (Exception exception)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "LeadSourceActionRepository/DeleteLeadSourceAction", exception.StackTrace.ToString(),
                    exception.Message.ToString(), "Error generating at Delete Lead Source Action");
                throw exception;

            }
        }
        /// <summary>
        /// @Description     : Method to GetAllActiveLeadSourceAction
        /// @createdDate     : 13/4/16
        /// </summary>
        /// <returns>leadSourceAction</returns>
        public IList<LeadSourceActionModel> GetAllActiveLeadSourceAction()
        {
            List<LeadSourceActionModel> leadSourceActions = new List<LeadSourceActionModel>();
            try
            {
                string key = "";
                key = "GetAllActiveLeadSourceAction";
                bool IsCacheDisabled = CommanMethods.IsDisableCache();
                string DisableCacheKeys = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                if (cacheProvider.IsSet(key))
                {
                    leadSourceActions = (List<LeadSourceActionModel>)cacheProvider.Get(key);
                    return leadSourceActions;
                }

                // Runs the raw SQL text GetAllActiveLeadSourceAction through the LeadSourceActions
                // set, so the database decides which rows count as active; the Select and OrderBy
                // then run in memory on the returned entities, and IsDeleted is not copied into
                // the models.
                leadSourceActions = dataContext.LeadSourceActions.SqlQuery("GetAllActiveLeadSourceAction").Select(
                lsa => new LeadSourceActionModel
                {
                    LeadSourceActionID = lsa.LeadSourceActionID,
                    ActionActive = lsa.ActionActive,
                    ActionDescription = lsa.ActionDescription,
                    CreatedAt = lsa.CreatedAt,
                    CreatedUser = lsa.CreatedUser,
                    UpdatedAt = lsa.UpdatedAt,
                    UpdatedUser = lsa.UpdatedUser,

                }).OrderBy(lsa => lsa.ActionDescription).ToList();
                // Same caching rule as the full list but under its own key, so either list can be
                // disabled on its own through DisableCacheByKey.
                if (!IsCacheDisabled && !DisableCacheKeys.ToLower().Contains(key.ToLower()))
                {
                    cacheProvider.Set(key, leadSourceActions, 1440);
                }
                return leadSourceActions;
            }
            catch (Exception exception)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "LeadSourceActionRepository/GetAllActiveLeadSourceAction", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Active Lead Source Action");
                throw exception;

            }

        }

        /// <summary>
        /// @Description     : Method to UpdateIsDeletedLeadSourceAction
        /// @createdDate     : 20/9/16
        /// </summary>
        /// <returns>bool</returns>
        public bool UpdateIsDeletedLeadSourceAction(int leadSourceActionId)
        {
            try
            {
                // Sets only IsDeleted, without the Lead reference check that
                // DeleteLeadSourceAction makes and leaving ActionActive as it was; an unknown ID
                // returns false and leaves the cache alone.
                LeadSourceAction leadSourceAction = dataContext.LeadSourceActions.FirstOrDefault(l => l.LeadSourceActionID == leadSourceActionId);
                if (leadSourceAction != null)
                {
                    leadSourceAction.IsDeleted = true;
                    this.Update(leadSourceAction);
                    cacheProvider.Remove("GetAllLeadSourceAction");
                    cacheProvider.Remove("GetAllActiveLeadSourceAction");

                    return true;
                }
                return false;
            }

            catch (Exception exception)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "LeadSourceActionRepository/UpdateIsDeletedLeadSourceAction", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Update Is Deleted Lead Source Action");
                throw exception;
            }
        }
        #endregion Public Methods
    }
}
