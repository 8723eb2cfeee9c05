/*
 * Reads and writes lead source origin records through the data context and base helpers from
 * BaseRepository, copying entity fields into LeadSourceOrigineModel objects. The two list queries,
 * all non-deleted rows and active non-deleted rows, are kept in a CacheProvider under fixed keys.
 * Caching is skipped when it is disabled globally or when the key name appears in the
 * DisableCacheByKey app setting. Each write that reaches the store removes both keys, so the next
 * list call reads from the database again. Failures are logged through ErrorLogHandling and
 * rethrown, except validation failures on update, which are logged and reported as false.
 */
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity.Validation;
using System.Linq;
using System.Web;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// This Class used for database operations for LeadSourceOrigine 
    /// <Reference Link="LeadSourceOrigineRepository.cs" />
    /// </summary>
    public class LeadSourceOrigineRepository : BaseRepository<LeadSourceOrigine, DAL.CalvoVioDBContext>, ILeadSourceOrigineRepository
    {
        #region // Variables
        /// <summary>
        /// Holds the two list results under the keys "GetAllLeadSourceOrigine" and
        /// "GetAllActiveLeadSourceOrigine"; every write method below removes both keys by those
        /// exact strings, so a renamed key must be changed in all of them.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();
        #endregion

        #region // Public Methods

        /// <summary>
        /// This Method is used to get the LeadSourceOrigin for the selected LeadSourceOrigin ID. 
        /// <Reference Link="LeadSourceOrigineRepository.cs" />
        /// </summary>
        /// <param name="leadsourceoriginId"></param>
        public LeadSourceOrigineModel GetLeadSourceOrigineByLeadSourceOriginID(int leadsourceoriginId)
        {
            try
            {
                // Looks up the row by ID only, with no IsDeleted or IsActive filter, so
                // soft-deleted and inactive rows are still returned; FirstOrDefault yields null
                // when no row matches.
                var ret = (from lso in dataContext.LeadSourceOrigines
                           where lso.LeadSourceOriginID == leadsourceoriginId
                           select new LeadSourceOrigineModel
                               {
                                   LeadSourceOriginID = lso.LeadSourceOriginID,
                                   OriginDescription = lso.OriginDescription,
                                   CreatedUser = lso.CreatedUser,
                                   UpdatedUser = lso.UpdatedUser,
                                   CreatedAt = lso.CreatedAt,
                                   IsActive = lso.IsActive,
                                   UpdatedAt = lso.UpdatedAt,
                                   IsDeleted = lso.IsDeleted
                               }).FirstOrDefault();
                return ret;
            }
            catch (Exception exc)
            {
                ErrorLogHandling erLog = new ErrorLogHandling();
                // Records the location, message and stack trace with a fixed description, then
                // rethrows so the caller still sees the failure.
                erLog.SaveError("", "System", "LeadSourceOrigineRepository/GetLeadSourceOrigineByLeadSourceOriginID", exc.StackTrace.ToString(), exc.Message.ToString(), "Error generating at Get Lead Source Origine By Lead Source OriginID");
                throw exc;
            }
        }

        /// <summary>
        /// This Method is used to get all Lead Source Origine that are not deleted.
        /// <Reference Link="LeadSourceOrigineRepository.cs" />
        /// </summary>
        /// <returns>Lead Source Origine</returns>
        public IList<LeadSourceOrigineModel> GetAllLeadSourceOrigine()
        {
            // Stays empty only when the query finds no rows; any failure leaves through the
            // rethrow in the catch block instead.
            var list = new List<LeadSourceOrigineModel>();
            try
            {
                string getAllLeadSourceOriginCacheKey = "";
                getAllLeadSourceOriginCacheKey = "GetAllLeadSourceOrigine";
                // The global flag is only checked before storing a new result; an entry already in
                // the cache is still returned below even when caching is disabled.
                bool isDisableCache = CommanMethods.IsDisableCache();
                // Matched as a case-insensitive substring. For example, a setting of
                // "GetAllLeadSourceOrigine" stops this list from being cached, but the active list
                // still caches, because "getallactiveleadsourceorigine" does not contain
                // "getallleadsourceorigine".
                String key = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // On a hit the stored object is cast back to List<LeadSourceOrigineModel>, so
                // whatever is set under this key must be that exact type.
                if (cacheProvider.IsSet(getAllLeadSourceOriginCacheKey))
                {
                    list = (List<LeadSourceOrigineModel>)cacheProvider.Get(getAllLeadSourceOriginCacheKey);
                }
                else
                {
                    // Keeps inactive rows and drops only soft-deleted ones, sorted by
                    // OriginDescription so the cached order matches the database order.
                    var ret = (from lso in dataContext.LeadSourceOrigines
                               where lso.IsDeleted == false
                               select new LeadSourceOrigineModel
                               {
                                   LeadSourceOriginID = lso.LeadSourceOriginID,
                                   OriginDescription = lso.OriginDescription,
                                   CreatedUser = lso.CreatedUser,
                                   UpdatedUser = lso.UpdatedUser,
                                   CreatedAt = lso.CreatedAt,
                                   IsActive = lso.IsActive,
                                   UpdatedAt = lso.UpdatedAt,
                                   IsDeleted = lso.IsDeleted
                               }).OrderBy(lso => lso.OriginDescription).ToList();
                    list = (List<LeadSourceOrigineModel>)ret;

                    // Stores the list only when caching is enabled and this key is not named in
                    // DisableCacheByKey; otherwise every call queries the database.
                    if (isDisableCache == false && key.ToLower().Contains(getAllLeadSourceOriginCacheKey.ToLower()) == false)
                    {
                        // The expiry of 1440 is passed through as is; its unit is defined by
                        // CacheProvider.
                        cacheProvider.Set(getAllLeadSourceOriginCacheKey, list, 1440);
                    }
                }
            }
            catch (Exception exc)
            {
                ErrorLogHandling erLog = new ErrorLogHandling();
                erLog.SaveError("", "System", "LeadSourceOrigineRepository/GetAllLeadSourceOrigine", exc.StackTrace.ToString(), exc.Message.ToString(), "Error generating at Get All Lead Source Origine");
                throw exc;
            }
            return list;
        }

        /// <summary>
        /// This Method is used to get all active Lead Source Origine.
        /// <Reference Link="LeadSourceOrigineRepository.cs" />
        /// </summary>
        /// <returns>Lead Source Origine</returns>
        public IList<LeadSourceOrigineModel> GetAllActiveLeadSourceOrigine()
        {
            // Follows the same cache-then-query path as GetAllLeadSourceOrigine, under its own
            // key.
            var list = new List<LeadSourceOrigineModel>();
            try
            {
                string getAllActiveLeadSourceOriginCacheKey = "";
                getAllActiveLeadSourceOriginCacheKey = "GetAllActiveLeadSourceOrigine";
                bool isDisableCache = CommanMethods.IsDisableCache();
                String key = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // A cached entry is returned even if caching has since been disabled, because the
                // disable checks only guard the store step.
                if (cacheProvider.IsSet(getAllActiveLeadSourceOriginCacheKey))
                {
                    list = (List<LeadSourceOrigineModel>)cacheProvider.Get(getAllActiveLeadSourceOriginCacheKey);
                }
                else
                {
                    // Requires both IsActive true and IsDeleted false, so a row made inactive by
                    // an update or by a delete drops out of this list once the cache is cleared.
                    var ret = (from lso in dataContext.LeadSourceOrigines
                               where lso.IsActive == true && lso.IsDeleted == false
                               select new LeadSourceOrigineModel
                               {
                                   LeadSourceOriginID = lso.LeadSourceOriginID,
                                   OriginDescription = lso.OriginDescription,
                                   CreatedUser = lso.CreatedUser,
                                   UpdatedUser = lso.UpdatedUser,
                                   CreatedAt = lso.CreatedAt,
                                   IsActive = lso.IsActive,
                                   UpdatedAt = lso.UpdatedAt,
                                   IsDeleted = lso.IsDeleted
                               }).OrderBy(lso => lso.OriginDescription).ToList();
                    list = (List<LeadSourceOrigineModel>)ret;

                    // The key name is checked against the same DisableCacheByKey setting, so this
                    // list can be excluded from caching on its own.
                    if (isDisableCache == false && key.ToLower().Contains(getAllActiveLeadSourceOriginCacheKey.ToLower()) == false)
                    {
                        cacheProvider.Set(getAllActiveLeadSourceOriginCacheKey, list, 1440);
                    }
                }
            }
            catch (Exception exc)
            {
                ErrorLogHandling erLog = new ErrorLogHandling();
                erLog.SaveError("", "System", "LeadSourceOrigineRepository/GetAllActiveLeadSourceOrigine", exc.StackTrace.ToString(), exc.Message.ToString(), "Error generating at Get All Active Lead Source Origine");
                throw exc;
            }
            return list;
        }

        /// <summary>
        /// This Method is used to add new Lead Source Origine.
        /// <Reference Link="LeadSourceOrigineRepository.cs" />
        /// </summary>
        /// <param name="leadsourceorigineModel"></param>
        public int AddNewLeadSourceOrigine(LeadSourceOrigineModel leadsourceorigineModel)
        {
            try
            {
                // Copies the model into a new entity, including the model's ID.
                LeadSourceOrigine leadsourceorigine = new LeadSourceOrigine();
                leadsourceorigine.LeadSourceOriginID = leadsourceorigineModel.LeadSourceOriginID;
                leadsourceorigine.OriginDescription = leadsourceorigineModel.OriginDescription;

                leadsourceorigine.CreatedUser = leadsourceorigineModel.CreatedUser;
                // CreatedAt uses the server's local clock; UpdatedAt stays unset on a new row.
                leadsourceorigine.CreatedAt = System.DateTime.Now;
                leadsourceorigine.UpdatedUser = leadsourceorigineModel.UpdatedUser;
                leadsourceorigine.IsActive = leadsourceorigineModel.IsActive;
                // New rows always start as not deleted, whatever the model says.
                leadsourceorigine.IsDeleted = false;
                AddNew(leadsourceorigine);
                // Both lists are cleared only after AddNew returns, so a failed insert leaves the
                // cache unchanged.
                cacheProvider.Remove("GetAllLeadSourceOrigine");
                cacheProvider.Remove("GetAllActiveLeadSourceOrigine");
                // Returns the ID held by the entity after AddNew has run.
                return leadsourceorigine.LeadSourceOriginID;
            }
            catch (DbEntityValidationException dbEx)
            {
                // Builds a readable message from the validation errors, with a header naming the
                // entity type and state, then one line per failing property and its error text.
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage +=  Environment.NewLine  +  string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling erLog = new ErrorLogHandling();
                erLog.SaveError("", "System", "LeadSourceOrigineRepository/AddNewLeadSourceOrigine", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                throw dbEx;
            }
            catch (Exception exc)
            {
                // Non-validation failures are rethrown without being logged here.
                throw exc;
            }
        }

        /// <summary>
        /// This Method is used to update Lead Source Origine.
        /// <Reference Link="LeadSourceOrigineRepository.cs" />
        /// </summary>
        /// <param name="leadsourceorigineModel"></param>
        public Boolean UpdateLeadSourceOrigine(LeadSourceOrigineModel leadsourceorigineModel)
        {
            try
            {
                //Pick the corresponding Lead Source Origine record from the Database into the context
                LeadSourceOrigine leadsourceorigine = dataContext.LeadSourceOrigines.FirstOrDefault(leadsourceorigineobj => leadsourceorigineobj.LeadSourceOriginID == leadsourceorigineModel.LeadSourceOriginID);
                // A missing row returns false without touching the cache.
                if (leadsourceorigine == null)
                {
                    return false;
                }
                //Update Properties    
                leadsourceorigine.LeadSourceOriginID = leadsourceorigineModel.LeadSourceOriginID;
                // Each editable field is overwritten from the model, CreatedUser included;
                // CreatedAt is left as stored.
                leadsourceorigine.OriginDescription = leadsourceorigineModel.OriginDescription;
                leadsourceorigine.CreatedUser = leadsourceorigineModel.CreatedUser;
                // UpdatedAt takes the server's local time on every successful update.
                leadsourceorigine.UpdatedAt = System.DateTime.Now;
                leadsourceorigine.UpdatedUser = leadsourceorigineModel.UpdatedUser;
                leadsourceorigine.IsActive = leadsourceorigineModel.IsActive;
                // Forcing IsDeleted to false means updating a soft-deleted row brings it back into
                // the lists.
                leadsourceorigine.IsDeleted = false;
                //Accept Changes
                Update(leadsourceorigine);
                // Cleared after Update so both cached lists reflect the new description and active
                // state.
                cacheProvider.Remove("GetAllLeadSourceOrigine");
                cacheProvider.Remove("GetAllActiveLeadSourceOrigine");
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling erLog = new ErrorLogHandling();
                erLog.SaveError("", "System", "LeadSourceOrigineRepository/UpdateLeadSourceOrigine", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                // Unlike AddNewLeadSourceOrigine, validation failures here are logged and reported
                // as false instead of being thrown.
                return false;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// This Method is used to delete Lead Source Origine.
        /// <Reference Link="LeadSourceOrigineRepository.cs" />
        /// </summary>
        /// <param name="leadsourceoriginId"></param>
        public Boolean DeleteLeadSourceOrigine(int leadsourceoriginId)
        {
            try
            {
                // Uses the base GetBy helper; null means no row has this ID, and the method then
                // returns false.
                var leadsourceorigine = GetBy(leadsourceorigineobj => leadsourceorigineobj.LeadSourceOriginID == leadsourceoriginId);
                var isAssigned = false;
                if (leadsourceorigine != null)
                {
                    // Any Lead still pointing at this origin blocks the delete.
                    Lead ls = dataContext.Leads.Where(lso => lso.LeadSourceOriginID == leadsourceorigine.LeadSourceOriginID).FirstOrDefault();
                    if (ls == null)
                    {
                        // Deletion is soft: the row stays in the table with IsDeleted true and
                        // IsActive false, so it leaves both lists.
                        leadsourceorigine.IsDeleted = true;
                        leadsourceorigine.IsActive = false;
                        Update(leadsourceorigine);
                        cacheProvider.Remove("GetAllLeadSourceOrigine");
                        cacheProvider.Remove("GetAllActiveLeadSourceOrigine");
                        // isAssigned is true only when the row was marked deleted; a missing row
                        // or one still used by a lead gives false.
                        isAssigned = true;
                    }
                    else
                    {
                        // The cache is also cleared when the delete is refused because the origin
                        // is still in use.
                        cacheProvider.Remove("GetAllLeadSourceOrigine");
                        cacheProvider.Remove("GetAllActiveLeadSourceOrigine");
                        isAssigned = false;
                    }
                }
                return isAssigned;
            }
            catch (Exception exc)
            {
                ErrorLogHandling erLog = new ErrorLogHandling();
                erLog.SaveError("", "System", "LeadSourceOrigineRepository/DeleteLeadSourceOrigine", exc.StackTrace.ToString(), exc.Message.ToString(), "Error generating at Delete Lead Source Origine");
                throw exc;
            }
        }

        /// <summary>
        /// This Method is used to update Is Deleted field for Lead Source Origine.
        /// <Reference Link="LeadSourceOrigineRepository.cs" />
        /// </summary>
        /// <param name="leadsourceoriginId"></param>
        public Boolean UpdateIsDeletedLeadSourceOrigine(int leadsourceoriginId)
        {
            try
            {
                // Unlike DeleteLeadSourceOrigine, this does not check for leads using the origin
                // and does not change IsActive.
                LeadSourceOrigine leadsourceorigine = dataContext.LeadSourceOrigines.FirstOrDefault(l => l.LeadSourceOriginID == leadsourceoriginId);
                if (leadsourceorigine != null)
                {
                    // Setting IsDeleted alone removes the row from both list queries, since each
                    // filters on IsDeleted being false.
                    leadsourceorigine.IsDeleted = true;
                    Update(leadsourceorigine);
                    cacheProvider.Remove("GetAllLeadSourceOrigine");
                    cacheProvider.Remove("GetAllActiveLeadSourceOrigine");
                    return true;
                }
                else
                {
                    // No matching row returns false, and the cache is left as it is.
                    return false;
                }
            }
            catch (Exception exc)
            {
                ErrorLogHandling erLog = new ErrorLogHandling();
                erLog.SaveError("", "System", "LeadSourceOrigineRepository/UpdateIsDeletedLeadSourceOrigine", exc.StackTrace.ToString(), exc.Message.ToString(), "Error generating at Update Is Deleted Lead Source Origine");
                // Logged with this method's location and then rethrown, like the other read and
                // delete paths.
                throw exc;
            }
        }
        #endregion
    }
}
