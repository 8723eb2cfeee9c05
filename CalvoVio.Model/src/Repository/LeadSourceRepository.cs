/*
 * Reads, creates, updates and deletes lead source rows through the base repository's dataContext,
 * mapping LeadSource entities to LeadSourceModel objects. The full list comes from the stored
 * procedure dbo.GetAllLeadSource. It is kept in CacheProvider under the key "GetAllLeadSource"
 * unless caching is turned off globally or by the DisableCacheByKey app setting. Add and update
 * remove that entry once their save call returns, and delete does so after deleting a row it
 * found, so the next list read goes back to the database. Read, delete and URL-check errors, and
 * entity validation errors on add, are logged through ErrorLogHandling and rethrown. Validation
 * errors on update are logged and returned as false, while other add or update errors are rethrown
 * without logging.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class LeadSourceRepository : BaseRepository<LeadSource, CalvoVioDBContext>, ILeadSourceRepository
    {
        /// <summary>
        /// Holds the cached full list; every write method below removes the "GetAllLeadSource"
        /// entry so GetAllLeadSource reloads from the database.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();
        #region "Page Load"
        /// <summary>
        /// Get Lead Source By Lead SourceID
        /// </summary>
        /// <param name="leadsourceId">leadsourceId</param>
        /// <returns>LeadSourceModel object</returns>
        public LeadSourceModel GetLeadSourceByLeadSourceID(int leadsourceId)
        {
            LeadSourceModel results;
            try
            {
                // The filter and projection run in the query, and FirstOrDefault returns null when
                // no row has the ID; the action, channel and origin description fields stay unset
                // here, unlike in GetAllLeadSource.
                results = dataContext.LeadSources.Where(ls => ls.LeadSourceID == leadsourceId).Select(x => new LeadSourceModel()
                {
                    LeadSourceID = x.LeadSourceID,
                    SourceURL = x.SourceURL,
                    LeadSourceActionID = x.LeadSourceActionID,
                    LeadSourceChannelID = x.LeadSourceChannelID,
                    LeadSourceOriginID = x.LeadSourceOriginID,
                    LeadFlowID = x.LeadFlowID,
                    CreatedUser = x.CreatedUser,
                    UpdatedUser = x.UpdatedUser,
                    CreatedAt = x.CreatedAt,
                    UpdatedAt = x.UpdatedAt
                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "LeadSourceRepository/GetLeadSourceByLeadSourceID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Lead Source By Lead SourceID");
                throw ex;
            }
            return results;
        }

        /// <summary>
        /// Get Lead Source
        /// </summary>
        /// <returns></returns>
        public IList<LeadSourceModel> GetAllLeadSource()
        {
            try
            {
                List<LeadSourceModel> LeadSourcelist = new List<LeadSourceModel>();
                string cacheKey = "";
                cacheKey = "GetAllLeadSource";
                bool disableCache = CommanMethods.IsDisableCache();
                // This setting is matched below as a case-insensitive substring, so any setting
                // text containing "getallleadsource" stops this list from being stored.
                string disablCacheKeys = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // The cache is checked before either disable flag is applied, so an entry already
                // stored is still returned after caching is turned off.
                if (cacheProvider.IsSet(cacheKey))
                {
                    LeadSourcelist = (List<LeadSourceModel>)cacheProvider.Get(cacheKey);
                    return LeadSourcelist;
                }
                else
                {
                    // The stored procedure is read through the LeadSourceWithOtherDatas set, which
                    // also carries the action, channel and origin descriptions; sorting by
                    // LeadSourceID happens in memory after the query.
                    LeadSourcelist = dataContext.LeadSourceWithOtherDatas.SqlQuery("dbo.GetAllLeadSource").Select
                    (ls => new LeadSourceModel()
                    {
                        LeadSourceID = ls.LeadSourceID,
                        SourceURL = ls.SourceURL,
                        LeadSourceActionID = ls.LeadSourceActionID,
                        ActionDescription = ls.ActionDescription,
                        LeadSourceChannelID = ls.LeadSourceChannelID,
                        ChannelDescription = ls.ChannelDescription,
                        LeadSourceOriginID = ls.LeadSourceOriginID,
                        OriginDescription = ls.OriginDescription,
                        LeadFlowID = ls.LeadFlowID,
                        CreatedUser = ls.CreatedUser,
                        UpdatedUser = ls.UpdatedUser,
                        CreatedAt = ls.CreatedAt,
                        UpdatedAt = ls.UpdatedAt
                    }).OrderBy(l => l.LeadSourceID).ToList();

                    if (!disableCache && !disablCacheKeys.ToLower().Contains(cacheKey.ToLower()))
                    {
                        // 24 * 60 passes 1440 as the expiry, in whatever unit CacheProvider.Set
                        // expects.
                        cacheProvider.Set(cacheKey, LeadSourcelist, 24 * 60);
                    }
                }
                return LeadSourcelist;
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "LeadSourceRepository/GetAllLeadSource", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Lead Source");
                throw ex;
            }
        }
        #endregion

        #region "Action Save, Update and Delete Start Here"
        /// <summary>
        /// Add New LeadSource
        /// </summary>
        /// <param name="leadsourceModel">LeadSource Model</param>
        /// <returns>Integer</returns>
        public int AddNewLeadSource(LeadSourceModel leadsourceModel)
        {
            int result;
            try
            {
                LeadSource leadSource = new LeadSource();
                leadSource.LeadSourceID = leadsourceModel.LeadSourceID;
                leadSource.SourceURL = leadsourceModel.SourceURL;
                if (leadsourceModel.LeadSourceActionID == null)
                    leadSource.LeadSourceActionID = null;
                else
                    leadSource.LeadSourceActionID = leadsourceModel.LeadSourceActionID;
                leadSource.LeadSourceOriginID = leadsourceModel.LeadSourceOriginID;
                leadSource.LeadSourceChannelID = leadsourceModel.LeadSourceChannelID;
                leadSource.LeadFlowID = leadsourceModel.LeadFlowID;
                leadSource.CreatedUser = leadsourceModel.CreatedUser;
                // Only CreatedAt is stamped, using local time, and UpdatedAt is left unset on a
                // new row.
                leadSource.CreatedAt = DateTime.Now;
                leadSource.UpdatedUser = leadsourceModel.UpdatedUser;
                // The cache entry is removed only after AddNew returns, so a failed save leaves
                // the cached list in place.
                this.AddNew(leadSource);
                //Delete Cache Memory using Key
                cacheProvider.Remove("GetAllLeadSource");
                // Returns the ID as it stands on the entity after AddNew has run.
                result = leadSource.LeadSourceID;
            }
            catch (DbEntityValidationException ex)
            {
                string message = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    // Builds the log text as a header naming the entity type and state, then one
                    // line per property error; for example, errors on SourceURL and LeadFlowID
                    // give the header plus two "- Property" lines.
                    message = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        message += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "LeadSourceRepository/AddNewLeadSource", ex.StackTrace.ToString(), ex.Message.ToString(), message);
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Update Lead Source
        /// </summary>
        /// <param name="leadsourceModel">LeadSource Model</param>
        /// <returns>bool</returns>
        public bool UpdateLeadSource(LeadSourceModel leadsourceModel)
        {
            bool result;
            try
            {
                // The entity is loaded so that changes are applied to the stored row; when no row
                // has the ID, leadsource is null and the next assignment throws, and the general
                // catch rethrows that error.
                LeadSource leadsource = dataContext.LeadSources.FirstOrDefault(leadsourceobj => leadsourceobj.LeadSourceID == leadsourceModel.LeadSourceID);
                leadsource.LeadSourceID = leadsourceModel.LeadSourceID;
                leadsource.SourceURL = leadsourceModel.SourceURL;
                if (leadsourceModel.LeadSourceActionID == null)
                    leadsource.LeadSourceActionID = null;
                else
                    leadsource.LeadSourceActionID = leadsourceModel.LeadSourceActionID;
                leadsource.LeadSourceOriginID = leadsourceModel.LeadSourceOriginID;
                leadsource.LeadSourceChannelID = leadsourceModel.LeadSourceChannelID;
                leadsource.LeadFlowID = leadsourceModel.LeadFlowID;
                // CreatedAt keeps its stored value, while CreatedUser is overwritten from the
                // model and UpdatedAt is set to local time.
                leadsource.CreatedUser = leadsourceModel.CreatedUser;
                leadsource.UpdatedAt = DateTime.Now;
                leadsource.UpdatedUser = leadsourceModel.UpdatedUser;
                this.Update(leadsource);
                //Delete Cache Memory using Key
                cacheProvider.Remove("GetAllLeadSource");
                result = true;
            }
            catch (DbEntityValidationException ex)
            {
                string message = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    message = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        message += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "LeadSourceOrigineRepository/UpdateLeadSourceOrigine", ex.StackTrace.ToString(), ex.Message.ToString(), message);
                // Validation failures on update are reported as false rather than thrown, and the
                // cache entry is not removed.
                result = false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Delete Lead Source
        /// </summary>
        /// <param name="leadsourceId">leadsource Id</param>
        /// <returns>bool</returns>
        public bool DeleteLeadSource(int leadsourceId)
        {
            try
            {
                // GetBy returns null when no row matches, which the check below handles.
                LeadSource leadsource = GetBy(leadsourceobj => leadsourceobj.LeadSourceID == leadsourceId);
                bool result = false;
                // An unknown ID returns false and leaves the cache untouched.
                if (leadsource != null)
                {
                    this.Delete(leadsource);
                    //Delete Cache Memory using Key
                    cacheProvider.Remove("GetAllLeadSource");
                    result = true;
                }
                return result;
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "LeadSourceRepository/DeleteLeadSource", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Lead Source");
                throw ex;
            }
        }

        /// <summary>
        /// Reports whether a lead source other than leadsourceId already uses sourceURL, so a
        /// record being updated does not clash with its own URL; passing an ID no row has checks
        /// every row.
        /// </summary>
        public bool IsSourceURLExists(int leadsourceId, string sourceURL)
        {
            try
            {
                // The comparison is plain equality, so whether case or trailing spaces count
                // depends on how the query is run by the base repository and the database.
                return GetifAny(l => l.LeadSourceID != leadsourceId && l.SourceURL == sourceURL);
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "LeadSourceRepository/IsSourceURLExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Source URL Exists Or Not");
                throw ex;
            }
        }
        #endregion
    }
}
