/*
 * Provides read, create, update, soft-delete and name-uniqueness operations for quote kinds,
 * mapping between QuoteKind entities and QuoteKindModel objects. The list of non-deleted kinds is
 * cached under the key "GetAllQuoteKind", and every successful write removes that key so the next
 * read reloads from the database. Errors are logged through ErrorLogHandling, and most are
 * rethrown; a validation failure during update is logged and reported as false instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.Repository;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Helper;
using System.Configuration;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using System.Linq.Expressions;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// QuoteKindRepository
    /// </summary>
    public class QuoteKindRepository : BaseRepository<QuoteKind, CalvoVioDBContext>, IQuoteKindRepository
    {
        /// <summary>
        /// Holds the cached list read by GetAllQuoteKind and cleared by the add, update and delete
        /// methods, all of which use the same literal key, so renaming the key means changing every
        /// occurrence.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();

        /// <summary>
        /// Get Quote Kind By Quote Kind ID
        /// </summary>
        /// <param name="quoteKindId"></param>
        /// <returns></returns>
        public QuoteKindModel GetQuoteKindByQuoteKindID(int quoteKindId)
        {
            try
            {
                // The query does not filter on IsDeleted, so a soft-deleted kind is still returned
                // by ID, and FirstOrDefault yields null when no row matches.
                var result = (from qkind in dataContext.QuoteKinds where qkind.QuoteKindID == quoteKindId select new QuoteKindModel
                              {
                                  QuoteKindID = qkind.QuoteKindID,
                                  QuoteKindName = qkind.QuoteKindName,
                                  QuoteKindDescription = qkind.QuoteKindDescription,
                                  IsActive = qkind.IsActive,
                                  QuoteKindCode = qkind.QuoteKindCode,
                                  CreatedUser = qkind.CreatedUser,
                                  UpdatedUser = qkind.UpdatedUser,
                                  CreatedAt = qkind.CreatedAt,
                                  UpdatedAt = qkind.UpdatedAt,
                                  Recurrent = qkind.Recurrent,
                                  IsDeleted = qkind.IsDeleted
                              }).FirstOrDefault();

                return result;
            }
            catch (Exception ex)
            {
                ErrorLogHandling elog = new ErrorLogHandling();
                // Logs the failure and then rethrows it, so callers still see the exception.
                elog.SaveError("", "System", "QuoteKindRepository/GetQuoteKindByQuoteKindID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Quote Kind By Quote Kind ID");
                throw ex;
            }
        } // End method

        /// <summary>
        /// Get all Quote Kind
        /// </summary>
        /// <returns>IList<QuoteKindModel></returns>
        public IList<QuoteKindModel> GetAllQuoteKind()
        {
            try
            {
                List<QuoteKindModel> lstQuoteKind = new List<QuoteKindModel>();
                string cacheKey;

                cacheKey = "";

                cacheKey = "GetAllQuoteKind";

                // Both switches are read on every call but only consulted on a cache miss, when
                // deciding whether to store the freshly loaded list.
                bool ISCACHEDISBALE = CommanMethods.IsDisableCache();
                string cacheDisableKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                // On a hit the stored list is returned as is, so the database is not queried until
                // a write method removes the key.
                if (cacheProvider.IsSet(cacheKey))
                {
                    lstQuoteKind = (List<QuoteKindModel>)cacheProvider.Get(cacheKey);
                }
                else
                {
                    // Only rows with IsDeleted false are loaded; ToList runs the query first, so
                    // the OrderBy by name is done in memory, not in SQL.
                    var results = (from qkind in dataContext.QuoteKinds where qkind.IsDeleted == false select new QuoteKindModel
                                   {
                                       QuoteKindID = qkind.QuoteKindID,
                                       QuoteKindName = qkind.QuoteKindName,
                                       QuoteKindDescription = qkind.QuoteKindDescription,
                                       IsActive = qkind.IsActive,
                                       QuoteKindCode = qkind.QuoteKindCode,
                                       CreatedUser = qkind.CreatedUser,
                                       UpdatedUser = qkind.UpdatedUser,
                                       CreatedAt = qkind.CreatedAt,
                                       UpdatedAt = qkind.UpdatedAt,
                                       Recurrent = qkind.Recurrent,
                                       IsDeleted = qkind.IsDeleted
                                   }).ToList().OrderBy(a => a.QuoteKindName);

                    lstQuoteKind = results.ToList();
                    //cache data
                    if (!ISCACHEDISBALE && !cacheDisableKey.ToLower().Contains(cacheKey.ToLower()))
                    {
                        cacheProvider.Set(cacheKey, lstQuoteKind, 1440); // 1 day
                    }
                }
                return lstQuoteKind;
            }
            catch (Exception ex)
            {
                ErrorLogHandling elog = new ErrorLogHandling();
                elog.SaveError("", "System", "QuoteKindRepository/GetAllQuoteKind", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Quote Kind");
                throw ex;
            }
        } // End method

        /// <summary>
        /// Add New Quote Kind
        /// </summary>
        /// <param name="quoteKindModel"></param>
        /// <returns></returns>
        public int AddNewQuoteKind(QuoteKindModel quoteKindModel)
        {
            try
            {
                // CreatedAt is stamped with the current time and IsDeleted is forced to false;
                // UpdatedAt is left unset for a new record.
                QuoteKind QuoteKindObj = new QuoteKind();
                QuoteKindObj.QuoteKindID = quoteKindModel.QuoteKindID;
                QuoteKindObj.QuoteKindName = quoteKindModel.QuoteKindName;
                QuoteKindObj.IsActive = quoteKindModel.IsActive;
                QuoteKindObj.QuoteKindDescription = quoteKindModel.QuoteKindDescription;
                QuoteKindObj.QuoteKindCode = quoteKindModel.QuoteKindCode;
                QuoteKindObj.CreatedUser = quoteKindModel.CreatedUser;
                QuoteKindObj.UpdatedUser = quoteKindModel.UpdatedUser;
                QuoteKindObj.CreatedAt = System.DateTime.Now;
                QuoteKindObj.Recurrent = quoteKindModel.Recurrent;
                QuoteKindObj.IsDeleted = false;

                AddNew(QuoteKindObj);

                cacheProvider.Remove("GetAllQuoteKind");

                // The ID is read back from the entity after AddNew, so it reflects whatever value
                // the entity holds once AddNew has run.
                return QuoteKindObj.QuoteKindID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // errorStr is reassigned at the start of each entity entry, so the logged text
                // holds the header and property errors of the last entry only.
                string errorStr = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorStr = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorStr = errorStr + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling elog = new ErrorLogHandling();
                elog.SaveError("", "System", "QuoteKindRepository/AddNewQuoteKind", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorStr);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Any other exception is rethrown here without being logged.
                throw ex;
            }
        } // End method

        /// <summary>
        /// Update Quote Kind
        /// </summary>
        /// <param name="quoteKindModel"></param>
        /// <returns></returns>
        public bool UpdateQuoteKind(QuoteKindModel quoteKindModel)
        {
            try
            {
                // The tracked entity is loaded first so its fields can be overwritten in place
                // before Update is called.
                QuoteKind QuoteKindObj = dataContext.QuoteKinds.FirstOrDefault(kindobj => kindobj.QuoteKindID == quoteKindModel.QuoteKindID);
                QuoteKindObj.QuoteKindID = quoteKindModel.QuoteKindID;
                QuoteKindObj.QuoteKindName = quoteKindModel.QuoteKindName;
                QuoteKindObj.IsActive = quoteKindModel.IsActive;
                QuoteKindObj.QuoteKindDescription = quoteKindModel.QuoteKindDescription;
                QuoteKindObj.QuoteKindCode = quoteKindModel.QuoteKindCode;
                QuoteKindObj.CreatedUser = quoteKindModel.CreatedUser;
                QuoteKindObj.UpdatedUser = quoteKindModel.UpdatedUser;
                // Every field is copied from the model, CreatedAt included, so callers must send
                // the original creation time back or it is overwritten.
                QuoteKindObj.CreatedAt = quoteKindModel.CreatedAt;
                QuoteKindObj.UpdatedAt = System.DateTime.Now;
                QuoteKindObj.Recurrent = quoteKindModel.Recurrent;
                // Forcing IsDeleted to false means updating a soft-deleted kind brings it back
                // into the cached list.
                QuoteKindObj.IsDeleted = false;

                Update(QuoteKindObj);

                cacheProvider.Remove("GetAllQuoteKind");

                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string errorStr = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorStr = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorStr = errorStr + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling elog = new ErrorLogHandling();
                elog.SaveError("", "System", "QuoteKindRepository/UpdateQuoteKind", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorStr);
                // Unlike AddNewQuoteKind, a validation failure here is logged and returned as
                // false rather than rethrown.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        } // End method

        /// <summary>
        /// Delete Quote Kind
        /// </summary>
        /// <param name="quoteKindId"></param>
        /// <returns></returns>
        public bool DeleteQuoteKind(int quoteKindId)
        {
            try
            {
                // Deletion is soft: the row stays in the table, marked deleted and inactive, and
                // drops out of GetAllQuoteKind.
                QuoteKind quoteKindObj = GetBy(qt => qt.QuoteKindID == quoteKindId);

                if(quoteKindObj != null)
                {
                    quoteKindObj.IsDeleted = true;
                    quoteKindObj.IsActive = false;
                    Update(quoteKindObj);

                    cacheProvider.Remove("GetAllQuoteKind");
                }
                // Returns true even when no kind has the given ID; the cache is cleared only when
                // a row was actually changed.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling elog = new ErrorLogHandling();
                elog.SaveError("", "System", "QuoteKindRepository/DeleteQuoteKind", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Quote Kind");
                throw ex;
            }
        } // End method

        /// <summary>
        /// Is Quote Kind Name Exists Or Not
        /// </summary>
        /// <param name="quoteKindId"></param>
        /// <param name="quoteKindName"></param>
        /// <returns></returns>
        public bool IsQuoteKindNameExists(int quoteKindId, string quoteKindName)
        {
            try
            {
                // The record's own ID is excluded so an edit that keeps the same name is not a
                // conflict; for example, if kind 5 is named "Annual", a check for (5, "Annual")
                // gives false and a check for (0, "Annual") gives true. Soft-deleted rows are also
                // matched.
                return (GetifAny(qk => qk.QuoteKindID != quoteKindId && qk.QuoteKindName == quoteKindName));
            }
            catch(Exception ex)
            {
                ErrorLogHandling elog = new ErrorLogHandling();
                elog.SaveError("", "System", "QuoteKindRepository/IsQuoteKindNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Quote Kind Name Exists Or Not");
                throw ex;
            }
        } // End method
    } // End class
} // End namespace
