/*
 * Supplies lists of situations, caching each projected list under a fixed key through a
 * CacheProvider held by the repository instance. Both methods take the same path. They return a
 * cached list if one is set. Otherwise they query the Situations set, sort it by name, and store
 * the result unless caching is disabled globally or the key is named in the DisableCacheByKey
 * setting. Failures are logged through ErrorLogHandling and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using System.Configuration;

namespace CalvoVio.Model.Repository
{
    public class SituationRepository : BaseRepository<DAL.Entity.Situation, DAL.CalvoVioDBContext>, ISituationRepository
    {
        /// <summary>
        /// Created per repository instance; both methods read and write their entries through it.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();

        /// <summary>
        /// This method handles getting all the situation
        /// </summary>
        /// <returns>IList</returns> 
        public IList<SituationModel> GetAllSituation()
        {
            var objSituationList = new List<SituationModel>();
            try
            {
                // The key string doubles as the name that DisableCacheByKey is searched for.
                string cacheKey = "";
                cacheKey = "GetAllSituation";

                // IsDisableCache acts as a global switch, while DisableCacheByKey names individual
                // keys to leave uncached.
                Boolean noCache = CommanMethods.IsDisableCache();
                string appConfigDisableCacheKey = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                // A cached list is returned whenever one is set; the two flags read above only
                // decide whether a fresh result is stored, not whether an existing entry is read.
                if (cacheProvider.IsSet(cacheKey))
                {
                    // The cast expects the entry to be a List<SituationModel>; any other type
                    // throws InvalidCastException, which the catch logs and rethrows.
                    objSituationList = (List<SituationModel>)cacheProvider.Get(cacheKey);
                    return objSituationList;
                }
                // Situations is queried through EF, so the projection and the ordering by
                // SituationName become part of the SQL query, and ToList executes it.
                objSituationList = dataContext.Situations.Select(situation => new SituationModel
                {
                    SituationID = situation.SituationID,
                    SituationName = situation.SituationName,
                    SituationDescription = situation.SituationDescription,
                    CreatedAt = situation.CreatedAt,
                    CreatedUser = situation.CreatedUser,
                    UpdatedAt = situation.UpdatedAt,
                    UpdatedUser = situation.UpdatedUser
                }).OrderBy(m => m.SituationName).ToList();
                if (!noCache)
                {
                    // This is a case-insensitive substring test: with DisableCacheByKey set to
                    // "getallsituation,Other", the lowered key is found and nothing is cached. The
                    // setting must exist, because ToLower is called on it.
                    if (!appConfigDisableCacheKey.ToLower().Contains(cacheKey.ToLower()))
                    {
                        cacheProvider.Set(cacheKey, objSituationList, 1440);
                    }
                }
                return objSituationList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "SituationRepository/GetAllSituation", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllSituation");
                throw ex;
            }
        }

        /// <summary>
        /// This method handles getting all active situation
        /// </summary>
        /// <returns>IList</returns> 
        public IList<SituationModel> GetAllActiveSituation()
        {
            var objSituationList = new List<SituationModel>();
            try
            {
                string cacheKey = "";
                // Its own key keeps this list apart from GetAllSituation's entry; neither key
                // string contains the other, so each can be excluded in DisableCacheByKey on its
                // own.
                cacheKey = "GetAllActiveSituation";

                Boolean noCache = CommanMethods.IsDisableCache();
                string appConfigDisableCacheKey = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                if (cacheProvider.IsSet(cacheKey))
                {
                    objSituationList = (List<SituationModel>)cacheProvider.Get(cacheKey);
                    return objSituationList;
                }
                objSituationList = dataContext.Situations.Select(situation => new SituationModel
                {
                    SituationID = situation.SituationID,
                    SituationName = situation.SituationName,
                    SituationDescription = situation.SituationDescription,
                    CreatedAt = situation.CreatedAt,
                    CreatedUser = situation.CreatedUser,
                    UpdatedAt = situation.UpdatedAt,
                    UpdatedUser = situation.UpdatedUser
                }).OrderBy(m => m.SituationName).ToList();
                if (!noCache)
                {
                    if (!appConfigDisableCacheKey.ToLower().Contains(cacheKey.ToLower()))
                    {
                        cacheProvider.Set(cacheKey, objSituationList, 1440);
                    }
                }
                return objSituationList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "SituationRepository/GetAllActiveSituation", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllActiveSituation");
                throw ex;
            }
        }
    }
}
