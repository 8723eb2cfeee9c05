/*
 * Reads and writes time record activities, mapping between the TimeRecordActivity entity and
 * TimeRecordActivityModel through the base repository's dataContext and its GetBy, AddNew, Update,
 * Delete and GetifAny helpers. The full list is kept in the cache under the key
 * "GetAllTimeRecordActivity". Add, update and delete each remove that key after the write
 * succeeds, so the next GetAllTimeRecordActivity call reloads from the database. Failures are
 * logged through ErrorLogHandling and rethrown, except entity validation failures on add and
 * update, which are logged with their property errors and reported as 0 or false.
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
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository class for time record activity releated functionalities.
    /// </summary>
    public class TimeRecordActivityRepository : BaseRepository<CalvoVio.DAL.Entity.TimeRecordActivity, CalvoVioDBContext>, ITimeRecordActivityRepository
    { 

        #region objects
        /// <summary>
        /// Created per repository instance. The key string used with it has to match in every
        /// method: GetAllTimeRecordActivity sets it, and each write method removes the same
        /// literal.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();
        #endregion objects

        #region  Methods

        /// <summary>
        /// Method is used to Get All TimeRecordActivity.
        /// </summary>
        /// <returns></returns>
        public IList<TimeRecordActivityModel> GetAllTimeRecordActivity()
        {
            List<TimeRecordActivityModel> timerecordactivityModelList = new List<TimeRecordActivityModel>();
            try
            {
                string key = "GetAllTimeRecordActivity";
                bool isDisableCache = CommanMethods.IsDisableCache();
                string patternCacheKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                if (cacheProvider.IsSet(key))
                {
                    timerecordactivityModelList = (List<TimeRecordActivityModel>)cacheProvider.Get(key);
                }
                else
                {
                    // The projection runs inside the query, so only the mapped columns are read.
                    // Sorting by ActivityName ascending happens before ToList, so the cached list
                    // is already ordered.
                    timerecordactivityModelList = dataContext.TimeRecordActivities.Select(timerecordactivity => new TimeRecordActivityModel
                    {
                        TimeRecordActivityID = timerecordactivity.TimeRecordActivityID,
                        ActivityName = timerecordactivity.ActivityName,                        
                        CreatedUser = timerecordactivity.CreatedUser,
                        UpdatedUser = timerecordactivity.UpdatedUser,
                        CreatedAt = timerecordactivity.CreatedAt,
                        UpdatedAt = timerecordactivity.UpdatedAt,
                        ExternalReference = timerecordactivity.ExternalReference
                    }).OrderBy(tra => tra.ActivityName).ToList();

                    // Stores the list only when caching is not switched off globally and the
                    // DisableCacheByKey setting does not mention this key. The match is a
                    // case-insensitive substring test: a setting of
                    // "getalltimerecordactivity;OtherKey" contains the key, so nothing is cached.
                    if (!isDisableCache && !patternCacheKey.ToLower().Contains(key.ToLower()))
                    {
                        // Cached for 1440 units of the provider's expiry. Writes in this class
                        // invalidate the entry before that time runs out.
                        cacheProvider.Set(key, timerecordactivityModelList, 1440);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // The log entry records the method path, the stack trace and the message, and the
                // exception is then thrown on to the caller.
                errorLogHandling.SaveError(string.Empty, "System", "TimeRecordActivityRepository/GetAllTimeRecordActivity", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Time Record Activity");
                throw ex;
            }
            return timerecordactivityModelList;
        } 
               
        /// <summary>
        /// Method is used to Delete TimeRecordActivity.        
        /// </summary>
        /// <param name="timerecordactivityId"></param>
        /// <returns></returns>
        public bool DeleteTimeRecordActivity(int timerecordactivityId)
        {
            try
            {            
                // Returns null when no row has this ID. In that case nothing is deleted and the
                // cache is left as it is.
                TimeRecordActivity timerecordactivityObj = GetBy(tra => tra.TimeRecordActivityID == timerecordactivityId);
                if(timerecordactivityObj != null)
                {
                    Delete(timerecordactivityObj);
                    // Invalidated only after Delete returns. If Delete throws, the cached list is
                    // kept.
                    cacheProvider.Remove("GetAllTimeRecordActivity");
                }
                        
                // Returns true both when a row was deleted and when no matching row existed, so
                // true does not mean that something was removed.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError(string.Empty, "System", "TimeRecordActivityRepository/DeleteTimeRecordActivity", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Time Record Activity");
                throw ex;
            }
        } 
        
        /// <summary>
        /// Method is used to Get TimeRecordActivity By TimeRecordActivityID.        
        /// </summary>
        /// <param name="timerecordactivityId"></param>
        /// <returns></returns>
        public TimeRecordActivityModel GetTimeRecordActivityByTimeRecordActivityID(int timerecordactivityId)
        {
            TimeRecordActivityModel timerecordactivityModel;
            try
            {                 

                // FirstOrDefault makes the result null when the ID is not found. Callers must
                // handle null instead of an exception.
                timerecordactivityModel = (from timerecordactivity in dataContext.TimeRecordActivities
                                           where timerecordactivity.TimeRecordActivityID == timerecordactivityId
                                           select new TimeRecordActivityModel
                                               {
                                                   TimeRecordActivityID = timerecordactivity.TimeRecordActivityID,
                                                   ActivityName = timerecordactivity.ActivityName,
                                                   CreatedUser = timerecordactivity.CreatedUser,
                                                   UpdatedUser = timerecordactivity.UpdatedUser,
                                                   CreatedAt = timerecordactivity.CreatedAt,
                                                   UpdatedAt = timerecordactivity.UpdatedAt,
                                                   ExternalReference = timerecordactivity.ExternalReference
                                               }).FirstOrDefault();
                                               
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError(string.Empty, "System", "TimeRecordActivityRepository/GetTimeRecordActivityByTimeRecordActivityID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Time Record Activity By Time Record Activity ID");
                throw ex;
            }
            return timerecordactivityModel;
        }   
        
        /// <summary>
        /// Method is used to Add a new TimeRecordActivity.        
        /// </summary>
        /// <param name="timerecordactivityModel"></param>
        /// <returns></returns>
        public int AddNewTimeRecordActivity(TimeRecordActivityModel timerecordactivityModel)
        {
            string fullErrorDescription = string.Empty;
            try
            {
                var entity = new TimeRecordActivity();
                entity.TimeRecordActivityID = timerecordactivityModel.TimeRecordActivityID;
                entity.ActivityName = timerecordactivityModel.ActivityName;                
                entity.CreatedUser = timerecordactivityModel.CreatedUser;
                entity.UpdatedUser = timerecordactivityModel.UpdatedUser;
                // CreatedAt is set from the server's local clock, and any value in the model is
                // ignored. UpdatedAt is not set on insert.
                entity.CreatedAt = DateTime.Now;

                entity.ExternalReference = timerecordactivityModel.ExternalReference;
                   
                
                AddNew(entity);
                // The cache is cleared only after AddNew succeeds. A failed insert leaves the
                // cached list untouched.
                cacheProvider.Remove("GetAllTimeRecordActivity");
                return entity.TimeRecordActivityID;
            }
            catch (DbEntityValidationException ex)
            {              

                // Builds a readable description from each failing entity's type and state,
                // followed by one "- Property" line per validation error. This text goes into the
                // log as the detail field.
                foreach (var eve in ex.EntityValidationErrors)
                {
                    fullErrorDescription = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        fullErrorDescription = fullErrorDescription + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError(string.Empty, "System", "TimeRecordActivityRepository/AddNewTimeRecordActivity", ex.StackTrace.ToString(), ex.Message.ToString(), fullErrorDescription);
                // A return value of 0 tells the caller that validation rejected the row. Callers
                // must check for 0 because no exception reaches them.
                return 0;
            }
            catch (Exception ex)
            {
                // Any failure other than validation is passed on without being logged here.
                throw ex;
            }
        }  
        
        /// <summary>
        /// Method is used to Modify TimeRecordActivity
        /// </summary>
        /// <param name="timerecordactivityModel"></param>
        /// <returns></returns>
        public bool UpdateTimeRecordActivity(TimeRecordActivityModel timerecordactivityModel)
        {
            string fullErrorDescription = string.Empty;
            try
            {
                // Finds the tracked entity by the model's ID, so only the fields assigned below
                // change.
                var entity = dataContext.TimeRecordActivities.Where(timerecordactivityobj => timerecordactivityobj.TimeRecordActivityID == timerecordactivityModel.TimeRecordActivityID).FirstOrDefault();

                entity.TimeRecordActivityID = timerecordactivityModel.TimeRecordActivityID;
                entity.ActivityName = timerecordactivityModel.ActivityName;                
                // CreatedUser and CreatedAt are left as stored, which keeps the original creation
                // audit values.
                entity.UpdatedUser = timerecordactivityModel.UpdatedUser;
                // UpdatedAt is taken from the server clock at save time, not from the model.
                entity.UpdatedAt = DateTime.Now;
                
                entity.ExternalReference = timerecordactivityModel.ExternalReference;
                    
                Update(entity);
                // Clears the cached list so the renamed or changed activity shows up in the next
                // GetAllTimeRecordActivity.
                cacheProvider.Remove("GetAllTimeRecordActivity");
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                foreach (var eve in ex.EntityValidationErrors)
                {
                    fullErrorDescription = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        fullErrorDescription = fullErrorDescription + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError(string.Empty, "System", "TimeRecordActivityRepository/UpdateTimeRecordActivity", ex.StackTrace.ToString(), ex.Message.ToString(), fullErrorDescription);
                // A return of false means validation failed and the change was not saved. The
                // cache stays as it was.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
       
        /// <summary>
        /// Method is used to check ActivityName is Exists Or Not
        /// </summary>
        /// <param name="timerecordactivityId"></param>
        /// <param name="activityName"></param>
        /// <returns></returns>
        public bool IsActivityNameExists(int timerecordactivityId, string activityName)
        {
            try
            {
                // Leaves out the record's own ID so that saving a record under its current name is
                // not treated as a duplicate. Example: if row 5 is named "Meeting",
                // IsActivityNameExists(5, "Meeting") is false unless another row has that name,
                // while IsActivityNameExists(7, "Meeting") is true.
                return GetifAny(tra => (tra.TimeRecordActivityID != timerecordactivityId) && (tra.ActivityName == activityName));
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError(string.Empty, "System", "TimeRecordActivityRepository/IsActivityNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Activity Name Exists Or Not");
                throw ex;
            }
        }
        
        #endregion Methods
    }
}
