/*
 * Gives data access to Period records through the CalvoVioDBContext. Reads map entities to
 * PeriodModel DTOs, and writes copy DTO fields back onto entities. GetAllPeriod can keep a
 * name-sorted list of non-deleted periods in cache under the key "GetAllPeriod". Add, update and
 * soft delete each remove that key, so the next GetAllPeriod call queries the database again.
 * Lookups by id and by equipment always go to the database. Failures are logged through
 * ErrorLogHandling with a method tag and then rethrown, except validation failures in
 * UpdatePeriod, which return false.
 */
namespace CalvoVio.Model.Repository
{
    #region using

    using CalvoVio.Model.DTO;
    using ErrorHanddling;
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data.Entity;
    using System.Linq;
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;

    #endregion
    /// <summary>
    /// Uses members inherited from BaseRepository: dataContext for queries, and AddNew, Update,
    /// GetBy and GetifAny for writes and checks.
    /// </summary>
    public class PeriodRepository : BaseRepository<Period, CalvoVioDBContext>,
        Interface.IPeriodRepository
    {          

        /// <summary>
        /// Get CacheProvider instance
        /// </summary>
        #region private varibale declaration
        CacheProvider cacheProvider = new CacheProvider();
        #endregion
        #region Methods

        #region Methods
        #region Get List of All Period 
        /// <summary>
        /// Get List of All Period 
        /// </summary>
        /// <returns>It return All Period Data </returns>
        public IList<PeriodModel> GetAllPeriod()
        {
            var PeriodList = new List<PeriodModel>();
            try
            {
                var keyForCaching = "";
                keyForCaching = "GetAllPeriod";
                // The global disable flag is only checked before writing to the cache, so an entry
                // that is already cached is still returned while caching is disabled.
                var IsDisableCache = CommanMethods.IsDisableCache();
                string noCacheKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // On a cache hit, the stored list object is returned as it is and no query runs.
                if (cacheProvider.IsSet(keyForCaching))
                {
                    PeriodList = (List<PeriodModel>)cacheProvider.Get(keyForCaching);
                    return PeriodList;
                }

                // Soft-deleted rows are left out, but inactive ones are kept. OrderBy is applied
                // to the query before ToList, so the database sorts by PeriodName.
                PeriodList = (from period in dataContext.Periods
                              where period.IsDeleted == false
                              select new PeriodModel
                              {
                                   
                                  CreatedAt = period.CreatedAt,
                                  CreatedUser = period.CreatedUser,
                                  PeriodDescription = period.PeriodDescription,
                                  PeriodID = period.PeriodID,
                                  PeriodName = period.PeriodName,
                                  UpdatedAt = period.UpdatedAt,
                                  UpdatedUser = period.UpdatedUser,
                                  IsActive = period.IsActive,
                                  IsDeleted = period.IsDeleted
                              }).OrderBy(p => p.PeriodName).ToList();
                // The list is cached only when the global switch is off and the key is not in
                // DisableCacheByKey.
                if (IsDisableCache == false && !noCacheKey.ToLower().Contains(keyForCaching.ToLower()))
                {
                    cacheProvider.Set(keyForCaching, PeriodList, 1440);
                }

                return PeriodList;
            }
            catch (Exception ex)
            {
                // The failure is logged with the method tag before the exception goes back to the
                // caller.
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "PeriodRepository/GetAllPeriod", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Period");
                 throw ex;
            }
        }
        #endregion

        #region Get List of Period By Equipment Id
        /// <summary>
        /// Get List of Period By Equipment Id
        /// </summary>
        /// <param name="eqipmentId">Equipment Id</param>
        /// <returns>It return Get Period Data </returns>
        public IList<PeriodModel> GetPeriodListByEquipmentId(int id,int eqipmentId)
        {
            List<PeriodModel> periodModelList;
            try
            {
                // Calls the stored procedure with eqipmentId bound to @p0 and maps the rows to the
                // PeriodsWithOtherDatas set.
                var result = (dataContext.PeriodsWithOtherDatas.SqlQuery("dbo.GetAllPeriodListByEqipmentId @p0", eqipmentId));

                // SqlQuery results are not composable, so this projection and the sort by
                // PeriodName run in memory after the procedure's rows are read. No IsDeleted
                // filter is applied here, so the procedure's rows decide what comes back.
                periodModelList = (result.Select(period => new PeriodModel
                {



                    CreatedAt = period.CreatedAt,
                    CreatedUser = period.CreatedUser,
                    PeriodDescription = period.PeriodDescription,
                    PeriodID = period.PeriodID,
                    PeriodName = period.PeriodName,
                    UpdatedAt = period.UpdatedAt,
                    UpdatedUser = period.UpdatedUser,
                    IsActive = period.IsActive,
                    IsDeleted = period.IsDeleted
                })).OrderBy(p => p.PeriodName).ToList();


                return periodModelList;


            }


            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "PeriodRepository/GetPeriodListByQuoteKindId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetPeriod ListBy QuoteKindId");
                throw ex;
            }
        }
        #endregion

        #region Get Period by PeriodID
        /// <summary>
        /// Get Period by PeriodID
        /// </summary>
        /// <param name="periodId">Period id</param>
        /// <returns>It return  Period Data </returns>
        public PeriodModel GetPeriodByPeriodID(int periodId)
        {
            PeriodModel objPeriodModel;
            try
            {
                // Nothing filters on IsDeleted, so a soft-deleted period is still returned by id.
                // Gives null when no row has periodId.
                objPeriodModel = dataContext.Periods
                    .Where(peroid => peroid.PeriodID == periodId)
                    .Select(peroid => new PeriodModel
                {
                    PeriodID = peroid.PeriodID,
                    PeriodName = peroid.PeriodName,
                    IsActive = peroid.IsActive,
                    IsDeleted = peroid.IsDeleted,
                    PeriodDescription = peroid.PeriodDescription,
                    CreatedUser = peroid.CreatedUser,
                    UpdatedUser = peroid.UpdatedUser,
                    CreatedAt = peroid.CreatedAt,
                    UpdatedAt = peroid.UpdatedAt
                }).FirstOrDefault();

                return objPeriodModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "PeriodRepository/GetPeriodByPeriodID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Period By Document Type ID");
                throw ex;
            }
        }
        #endregion
        #endregion
        #region Add New Period
        /// <summary>
        /// Add New Period
        /// </summary>
        /// <param name="periodModel">Period Model</param>
        /// <returns>It return int  Period ID </returns>
        public int AddNewPeriod(PeriodModel periodModel)
        {
            try
            {
                // Builds a new entity from the DTO. IsDeleted is forced to false and CreatedAt is
                // set to the local time now. UpdatedAt is not set.
                var objPeriod = new Period();

                objPeriod.PeriodID = periodModel.PeriodID;
                objPeriod.PeriodName = periodModel.PeriodName;
                objPeriod.IsActive = periodModel.IsActive;
                objPeriod.CreatedUser = periodModel.CreatedUser;
                objPeriod.UpdatedUser = periodModel.UpdatedUser;
                objPeriod.IsDeleted = false;
                objPeriod.CreatedAt = DateTime.Now;
                objPeriod.PeriodDescription = periodModel.PeriodDescription;

                // The cache is cleared only after AddNew returns, so a failed add leaves the
                // cached list as it was.
                AddNew(objPeriod);

                cacheProvider.Remove("GetAllPeriod");
                // Returns whatever PeriodID the entity holds once AddNew has finished.
                return objPeriod.PeriodID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // Builds a message from the entity's type name and state, then adds one line per
                // failing property, for example - Property: "PeriodName", Error: "...".
                string err = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    err = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        err = err + System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "PeriodRepository/AddNewPeriod", e.StackTrace.ToString(), e.Message.ToString(), err);
                // The exception is rethrown after logging. The general catch below does not run
                // for it, because sibling catch clauses do not chain.
                throw e;
            }

            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "PeriodRepository/AddNewPeriod", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Period");
                throw ex;
            }
        }
        #endregion

        #region Update Period
        /// <summary>
        /// Update Period
        /// </summary>
        /// <param name="periodModel">Period Model</param>
        /// <returns>It return bool value true anf false </returns>
        public bool UpdatePeriod(PeriodModel periodModel)
        {
            try
            {
                // If no row has the DTO's PeriodID, objPeriod is null and the assignments below
                // throw; the general catch logs that and rethrows.
                var objPeriod = dataContext.Periods.FirstOrDefault(pobj => pobj.PeriodID == periodModel.PeriodID);

                objPeriod.PeriodID = periodModel.PeriodID;
                objPeriod.PeriodName = periodModel.PeriodName;     
                objPeriod.IsActive = periodModel.IsActive;
                objPeriod.CreatedUser = periodModel.CreatedUser;
                objPeriod.UpdatedUser = periodModel.UpdatedUser;
                // Updating always sets IsDeleted to false, so saving a soft-deleted period through
                // this method brings it back.
                objPeriod.IsDeleted = false;
                // CreatedAt comes from the caller, so the caller must pass the original creation
                // time or the stored value will be overwritten.
                objPeriod.CreatedAt = periodModel.CreatedAt;
                objPeriod.PeriodDescription = periodModel.PeriodDescription;
                // Only UpdatedAt is stamped here; the other fields are taken from the DTO as
                // given.
                objPeriod.UpdatedAt = DateTime.Now;

                Update(objPeriod);

                cacheProvider.Remove("GetAllPeriod");
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                string err = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    err = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        err = err + System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "PeriodRepository/UpdatePeriod", e.StackTrace.ToString(), e.Message.ToString(), err);
                // Unlike AddNewPeriod, a validation failure here is logged and reported as false
                // instead of being thrown.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "PeriodRepository/UpdatePeriod", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Period");
                throw ex;
            }
        }
        #endregion

        #region Delete Period
        /// <summary>
        /// Delete Period
        /// </summary>
        /// <param name="periodId">Period Id</param>
        /// <returns>It return bool value true anf false </returns>
        public bool DeletePeriod(int periodId)
        {
            try
            {
                // Looks up the entity through the inherited GetBy.
                var objPeriod = GetBy(wf => wf.PeriodID == periodId);

                // An id with no row is not treated as an error: nothing is changed and the method
                // still returns true.
                if (objPeriod != null)
                {
                    // Soft delete: the row stays, but it is marked deleted and inactive. Marking
                    // it deleted drops it from GetAllPeriod and from IsPeriodExists checks.
                    objPeriod.IsDeleted = true;
                    objPeriod.IsActive = false;
                    Update(objPeriod);
                    cacheProvider.Remove("GetAllPeriod");
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "PeriodRepository/DeletePeriod", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Period");
                throw ex;
            }
        }
        #endregion

        #region IsExists Period Or Not
        /// <summary>
        /// IsExists  Period Or Not
        /// </summary>
        /// <param name="periodId">Period Id</param>
        /// <param name="periodName">Period Name</param>
        /// <returns>bool value Yes Or No</returns>
        public bool IsPeriodExists(int periodId, string periodName)
        {
            try
            {
                // True when another non-deleted period already has this name. The row with
                // periodId is left out, so a period can be saved again under its own name. For
                // example, editing period 5 named "Monthly" gives true only if some other live
                // period is also named "Monthly". For a new period, pass an id that no row has.
                return GetifAny(f => f.PeriodID != periodId &&
                    f.PeriodName == periodName && f.IsDeleted == false);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "PeriodRepository/IsPeriodExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Period Exists Or Not");
                throw ex;
            }
        }
        #endregion
        #endregion
    }
}
