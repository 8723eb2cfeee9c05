/*
 * Maps quote type rows from the database context into QuoteTypeModel objects and writes model
 * changes back through the base repository's AddNew, Update and GetBy helpers. The two list
 * readers keep their results in a CacheProvider under the keys "GetAllQuoteType" and
 * "GetAllActiveQuoteTypes". Add, update and delete each remove both keys after their write call,
 * so the next list read queries the database again. Deletion is soft: rows get IsDeleted set and
 * stay in the table. Failures are recorded through ErrorLogHandling.SaveError before they are
 * rethrown or, for update validation errors, turned into a false result.
 */
using CalvoVio.DAL.Entity;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity.Validation;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for QuoteType entities on CalvoVioDBContext, exposing them to callers only as
    /// QuoteTypeModel.
    /// </summary>
    public class QuoteTypeRepository : BaseRepository<QuoteType, DAL.CalvoVioDBContext>, IQuoteTypeRepository
    {
        /// <summary>
        /// Instance-level cache handle used by the list readers and cleared by every write method.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();
        /// <summary>
        /// Get QuoteType By QuoteTypeId
        /// </summary>
        /// <param name="quoteTypeId"></param>
        /// <returns></returns>
        public QuoteTypeModel GetQuoteTypeByQuoteTypeID(int quoteTypeId)
        {
            // Any failure is logged with the method path and then rethrown to the caller.
            try
            {
                // Filters only on the ID, so soft-deleted rows are returned as well; IsDeleted is
                // not copied into the model, and null is returned when no row matches.
                return (from qtype in dataContext.QuoteTypes.Where(qtype => qtype.QuoteTypeID == quoteTypeId)
                        select new QuoteTypeModel
                        {
                            QuoteTypeID = qtype.QuoteTypeID,
                            QuoteTypeName = qtype.QuoteTypeName,
                            QuoteTypeDescription = qtype.QuoteTypeDescription,
                            IsActive = qtype.IsActive,
                            CreatedUser = qtype.CreatedUser,
                            UpdatedUser = qtype.UpdatedUser,
                            CreatedAt = qtype.CreatedAt,
                            UpdatedAt = qtype.UpdatedAt

                        }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling errObj = new ErrorLogHandling();
                errObj.SaveError("", "System", "QuoteTypeRepository/GetQuoteTypeByQuoteTypeID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Quote Type By Quote Type ID");
                throw ex;
            }
        }

        /// <summary>
        /// Get All Quote Types
        /// </summary>
        /// <returns></returns>
        public IList<QuoteTypeModel> GetAllQuoteType()
        {
            // On a cache hit the stored list is returned as is; on a miss the database is queried
            // and the cache may be filled.
            try
            {
                var quoteTypeModels = new List<QuoteTypeModel>();
                var key = "";
                key = "GetAllQuoteType";
                // Caching is switched off either globally by this flag or per key by the
                // DisableCacheByKey app setting.
                bool DisableCache = CommanMethods.IsDisableCache();
                var IsDisableCacheKeyFlag = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // The disable settings are only consulted when storing, so an entry already in the
                // cache is still read while caching is disabled.
                if (cacheProvider.IsSet(key))
                {
                    quoteTypeModels = (List<QuoteTypeModel>)cacheProvider.Get(key);
                }
                else
                {
                    // Keeps inactive rows and drops only soft-deleted ones, sorted by name;
                    // IsDeleted is copied so callers can see it.
                    quoteTypeModels = (from qtype in dataContext.QuoteTypes.Where(qtype => qtype.IsDeleted == false)
                                       select new QuoteTypeModel
                                       {
                                           QuoteTypeID = qtype.QuoteTypeID,
                                           QuoteTypeName = qtype.QuoteTypeName,
                                           QuoteTypeDescription = qtype.QuoteTypeDescription,
                                           IsActive = qtype.IsActive,
                                           CreatedUser = qtype.CreatedUser,
                                           UpdatedUser = qtype.UpdatedUser,
                                           CreatedAt = qtype.CreatedAt,
                                           UpdatedAt = qtype.UpdatedAt,
                                           IsDeleted = qtype.IsDeleted
                                       }).OrderBy(qt => qt.QuoteTypeName).ToList();
                    // The key is matched case-insensitively as a substring of the setting; for
                    // example a setting of "GetAllQuoteType,GetAllActiveQuoteTypes" stops both
                    // lists from being cached.
                    if (!DisableCache && (!IsDisableCacheKeyFlag.ToLower().Contains(key.ToLower())))
                    {
                        // The stored list object is the one returned here and on later hits.
                        cacheProvider.Set(key, quoteTypeModels, 1440);
                    }
                    
                }
                return quoteTypeModels;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errObj = new ErrorLogHandling();
                errObj.SaveError("", "System", "QuoteTypeRepository/GetAllQuoteType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Get All Quote Type");
                throw ex;
            }
        }

        /// <summary>
        /// Add New Quote Type
        /// </summary>
        /// <param name="quoteTypeModel"></param>
        /// <returns></returns>
        public int AddNewQuoteType(QuoteTypeModel quoteTypeModel)
        {
            // Declared outside the try so the same entity is used for the insert and the returned
            // ID.
            QuoteType quoteType;
            try
            {
                quoteType = new QuoteType();
                // The ID from the model is copied across; the value returned below is read back
                // from the entity after AddNew.
                quoteType.QuoteTypeID = quoteTypeModel.QuoteTypeID;
                quoteType.QuoteTypeName = quoteTypeModel.QuoteTypeName;
                quoteType.IsActive = quoteTypeModel.IsActive;
                quoteType.QuoteTypeDescription = quoteTypeModel.QuoteTypeDescription;
                quoteType.CreatedUser = quoteTypeModel.CreatedUser;
                quoteType.UpdatedUser = quoteTypeModel.UpdatedUser;
                // New records always start as not deleted and get the server's local time as their
                // creation time; UpdatedAt is left unset.
                quoteType.IsDeleted = false;
                quoteType.CreatedAt = System.DateTime.Now;
                AddNew(quoteType);
                // Both list keys are cleared because a new row can appear in either list.
                cacheProvider.Remove("GetAllQuoteType");
                cacheProvider.Remove("GetAllActiveQuoteTypes");
                return quoteType.QuoteTypeID;
            }
            catch (DbEntityValidationException dbEx)
            {
                string errormsg = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // For each failing entity the text starts over with a header naming its type
                    // and state, then one line per property error, e.g. a header followed by -
                    // Property: "QuoteTypeName", Error: "...".
                    errormsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errormsg = errormsg + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errObj = new ErrorLogHandling();
                errObj.SaveError("", "System", "QuoteTypeRepository/AddNewQuoteType", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errormsg);
                // Validation failures are logged and rethrown, so unlike UpdateQuoteType the add
                // reports them as exceptions.
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Other exceptions pass through without being logged here.
                throw ex;
            }

        }

        /// <summary>
        /// Update Quote Type
        /// </summary>
        /// <param name="quoteTypeModel"></param>
        /// <returns></returns>
        public bool UpdateQuoteType(QuoteTypeModel quoteTypeModel)
        {
            QuoteType quoteType;
            try
            {

                // The model's QuoteTypeID must match an existing row; the fetched entity is then
                // overwritten field by field.
                quoteType = dataContext.QuoteTypes.FirstOrDefault(typeobj => typeobj.QuoteTypeID == quoteTypeModel.QuoteTypeID);
                quoteType.QuoteTypeID = quoteTypeModel.QuoteTypeID;
                quoteType.QuoteTypeName = quoteTypeModel.QuoteTypeName;
                quoteType.IsActive = quoteTypeModel.IsActive;
                quoteType.QuoteTypeDescription = quoteTypeModel.QuoteTypeDescription;
                quoteType.CreatedUser = quoteTypeModel.CreatedUser;
                quoteType.UpdatedUser = quoteTypeModel.UpdatedUser;
                // CreatedAt comes from the model, so callers must send back the original creation
                // time or it will be replaced.
                quoteType.CreatedAt = quoteTypeModel.CreatedAt;
                // Resetting IsDeleted means updating a soft-deleted record brings it back into
                // both lists.
                quoteType.IsDeleted = false;
                quoteType.UpdatedAt = System.DateTime.Now;
                Update(quoteType);
                // Name or active flag may have changed, so both cached lists are cleared.
                cacheProvider.Remove("GetAllQuoteType");
                cacheProvider.Remove("GetAllActiveQuoteTypes");
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                string errormsg = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errormsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errormsg = errormsg + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errObj = new ErrorLogHandling();
                errObj.SaveError("", "System", "QuoteTypeRepository/UpdateQuoteType", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errormsg);
                // Validation problems are reported as false rather than an exception; other errors
                // still propagate.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Delete Quote Type
        /// </summary>
        /// <param name="quoteTypeId"></param>
        /// <returns></returns>
        public bool DeleteQuoteType(int quoteTypeId)
        {
            QuoteType quoteType;
            try
            {
                // GetBy yields null when no row has this ID, which becomes a false result instead
                // of an exception.
                quoteType = GetBy(qt => qt.QuoteTypeID == quoteTypeId);
                // If Object found
                if (quoteType != null)
                {
                    // Soft delete: the row stays in the table but is hidden from both list queries
                    // by the IsDeleted filter and by IsActive being false.
                    quoteType.IsDeleted = true;
                    quoteType.IsActive = false;
                    Update(quoteType);
                    cacheProvider.Remove("GetAllQuoteType");
                    cacheProvider.Remove("GetAllActiveQuoteTypes");
                    return true;
                }
                // False only means no matching row was found.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errObj = new ErrorLogHandling();
                errObj.SaveError("", "System", "QuoteTypeRepository/DeleteQuoteType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Quote Type");
                throw ex;
            }
        }

        /// <summary>
        /// Check Quote Type Exists Or Not Except Current QuoteTypeID By Quote Type Id And Quote Type Name
        /// </summary>
        /// <param name="quoteTypeId"></param>
        /// <param name="quoteTypeName"></param>
        /// <returns></returns>
        public bool IsQuoteTypeExists(int quoteTypeId, string quoteTypeName)
        {
            try
            {
                // Excluding the given ID lets a record being edited keep its own name; the name
                // test has no IsDeleted filter, so soft-deleted rows still count as duplicates.
                return GetifAny(qt => (qt.QuoteTypeID != quoteTypeId &&  qt.QuoteTypeName == quoteTypeName));
            }
            catch (Exception ex)
            {
                ErrorLogHandling errObj = new ErrorLogHandling();
                errObj.SaveError("", "System", "QuoteTypeRepository/IsQuoteTypeExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Quote Type Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Get All Quote Types Only Active
        /// </summary>
        /// <returns></returns>
        public IList<QuoteTypeModel> GetAllActiveQuoteTypes()
        {
            // Same cache pattern as GetAllQuoteType but under its own key, so the two lists are
            // cached and cleared independently.
            try
            {
                var quoteTypeModels = new List<QuoteTypeModel>();
                var key = "";
                key = "GetAllActiveQuoteTypes";
                bool DisableCache = CommanMethods.IsDisableCache();
                var IsDisableCacheKeyFlag = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                if (cacheProvider.IsSet(key))
                {
                    quoteTypeModels = (List<QuoteTypeModel>)cacheProvider.Get(key);
                }
                else
                {
                    // Requires both active and not deleted, so inactive rows shown by
                    // GetAllQuoteType are absent here; IsDeleted is not mapped and keeps the
                    // model's default.
                    quoteTypeModels = (from qtype in dataContext.QuoteTypes.Where(qtype => qtype.IsActive == true && qtype.IsDeleted == false)
                                       select new QuoteTypeModel
                                       {
                                           QuoteTypeID = qtype.QuoteTypeID,
                                           QuoteTypeName = qtype.QuoteTypeName,
                                           QuoteTypeDescription = qtype.QuoteTypeDescription,
                                           IsActive = qtype.IsActive,
                                           CreatedUser = qtype.CreatedUser,
                                           UpdatedUser = qtype.UpdatedUser,
                                           CreatedAt = qtype.CreatedAt,
                                           UpdatedAt = qtype.UpdatedAt
                                       }).OrderBy(qt => qt.QuoteTypeName).ToList();
                    // Same per-key check as in GetAllQuoteType, applied to
                    // "GetAllActiveQuoteTypes".
                    if (!DisableCache && (!IsDisableCacheKeyFlag.ToLower().Contains(key.ToLower())))
                    {
                        cacheProvider.Set(key, quoteTypeModels, 1440);
                    }
                }
                return quoteTypeModels;
            }
            catch (Exception ex)
            {
                // Errors are logged under this method's path and rethrown.
                ErrorLogHandling errObj = new ErrorLogHandling();
                errObj.SaveError("", "System", "QuoteTypeRepository/GetAllActiveQuoteTypes", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Active Quote Types");
                throw ex;
            }
        }
    }
}
