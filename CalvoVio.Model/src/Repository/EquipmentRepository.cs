/*
 * Reads and writes equipment rows through the Entity Framework context inherited from the base
 * repository. Reads project entities into EquipmentModel objects, and saves copy models back into
 * entities. GetALLEquipment caches its sorted list of non-deleted items under one key, and
 * Addequipment, Updateequipment and Deleteequipment drop that key once their save returns, so the
 * next read reloads. Deletion only flags rows, and the duplicate and external-reference checks
 * still see flagged rows. AddNewEquipmentForWebservice validates an import request, turns its VAT
 * rate, brand and type external references into IDs, then adds or updates depending on whether the
 * equipment's own external reference is already stored. Most failures are logged through
 * ErrorLogHandling and rethrown, but entity validation failures come back as 0 or false and the
 * import reports every failure inside its response object.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using System.Configuration;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// This Repository is used for the Equipment
    /// </summary>
    public class EquipmentRepository : BaseRepository<Equipment, CalvoVioDBContext>, IEquipmentRepository
    {
        #region declartion
        /// <summary>
        /// Only one cache entry is used in this class: GetALLEquipment reads and stores the full
        /// list here, and each of the three write methods removes it after saving.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();
        #endregion
        #region PublicMethods

        /// <summary>
        /// Get Equipment by equipment ID
        /// </summary>
        /// <param name="EquipmentID"></param>
        /// <returns></returns>
        public EquipmentModel GetequipmentByEquipmentID(int EquipmentID)
        {

            // Filled by one query projected in the database, so only the listed columns are read.
            // The brand, type and VAT names stay unset here, unlike in the list methods.
            EquipmentModel result;
            // Created only inside the catch, so the success path does no logging work.
            ErrorLogHandling errorLog;

            try
            {
                // No IsDeleted filter is applied, so a soft-deleted item is still returned by its
                // ID, with IsDeleted copied as true. An unknown ID gives null from FirstOrDefault,
                // and callers must check for null before reading fields. Example: asking for ID 7
                // after Deleteequipment(7) still returns the row, with IsActive false.
                result = dataContext.Equipments
                           .Where(equipment => equipment.EquipmentID == EquipmentID)
                           .Select(equipment => new EquipmentModel()
                           {
                               EquipmentID = equipment.EquipmentID,
                               EquipmentBrandID = equipment.EquipmentBrandID,
                               EquipmentModelName = equipment.EquipmentModelName,
                               EquipmentDescription = equipment.EquipmentDescription,
                               EquipmentTypeID = equipment.EquipmentTypeID,
                               EquipmentCode = equipment.EquipmentCode,
                               EquipmentTemplateCode = equipment.EquipmentTemplateCode,
                               EquipmentPrice = equipment.EquipmentPrice,
                               VATRateID = equipment.VATRateID,
                               IsActive = equipment.IsActive,
                               UpdatedUser = equipment.UpdatedUser,
                               CreatedUser = equipment.CreatedUser,
                               CreatedAt = equipment.CreatedAt,
                               UpdatedAt = equipment.UpdatedAt,
                               EquipmentPriceExternal = equipment.EquipmentPriceExternal,
                               Comments = equipment.Comments,
                               EquipmentInvestmentPrice = equipment.EquipmentInvestmentPrice,
                               ExternalReference = equipment.ExternalReference,
                               IsDeleted = equipment.IsDeleted
                           }).FirstOrDefault();


            }
            catch (Exception ex)
            {
                // The same error pattern runs through the class: the failure is logged with the
                // method's action path, the stack trace, the exception text and a fixed
                // description, then rethrown so the caller still sees the exception.
                errorLog = new ErrorLogHandling();
                errorLog.SaveError("", CommanMethods.ExceptionType.System.ToString(), "EquipmentRepository/GetequipmentByEquipmentID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get equipment By EquipmentID.");

                throw ex;
            }
            return result;
        }
        /// <summary>
        /// To get all  equipments model
        /// </summary>
        /// <returns></returns>
        public IList<EquipmentModel> GetALLEquipment()
        {
            // Starts as an empty list that both branches replace, either with the cached instance
            // or with the fresh query result.
            List<EquipmentModel> result = new List<EquipmentModel>();

            string strCacheKey = "";

            try
            {

                // Addequipment, Updateequipment and Deleteequipment remove this same literal. All
                // four places must spell it identically, or writes stop invalidating the list and
                // readers keep an old copy for up to a day.
                strCacheKey = "GetALLEquipment";

                // Holds the result of IsDisableCache, so a true value here turns caching off in
                // the check further down. Both settings are read on every call, cache hits
                // included, although they only matter after a fresh query.
                bool IsAllowCache = CommanMethods.IsDisableCache();
                // Example: with DisableCacheByKey set to "getallequipment;OtherKey", the lowered
                // setting contains "getallequipment", so the list is returned but not stored.
                // Because this is a substring test, an entry such as "GetALLEquipmentByBrand"
                // would also turn off caching for this key.
                string DisableCacheString = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // On a hit the database is not queried at all. Rows changed by anything other than
                // the three write methods stay invisible until the entry expires.
                if (cacheProvider.IsSet(strCacheKey))
                {
                    // The cached list is the same instance every caller gets, so callers must not
                    // modify it; it only ever holds non-deleted rows because only the query below
                    // fills it.
                    result = (List<EquipmentModel>)cacheProvider.Get(strCacheKey);
                }
                else
                {
                    // The IsDeleted filter and the ORDER BY on EquipmentModelName both run in the
                    // database. Each name column comes from a correlated lookup: a null foreign
                    // key gives a null name without a lookup, and a key with no matching row also
                    // gives null through FirstOrDefault. IsDeleted is not copied into these
                    // models, so it holds the model's default rather than the row's value.
                    result = dataContext.Equipments
                                 .Where(equipment => equipment.IsDeleted == false)
                                 .Select(equipment => new EquipmentModel()
                                 {
                                     EquipmentID = equipment.EquipmentID,
                                     EquipmentBrandID = equipment.EquipmentBrandID,
                                     EquipmentModelName = equipment.EquipmentModelName,
                                     EquipmentDescription = equipment.EquipmentDescription,
                                     EquipmentTypeID = equipment.EquipmentTypeID,
                                     EquipmentCode = equipment.EquipmentCode,
                                     EquipmentTemplateCode = equipment.EquipmentTemplateCode,
                                     EquipmentPrice = equipment.EquipmentPrice,
                                     VATRateID = equipment.VATRateID,
                                     IsActive = equipment.IsActive,
                                     
                                     // dbset properties 
                                     EquipmentBrandName = equipment.EquipmentBrandID == null ? null : dataContext.Brands.Where(bn => bn.BrandID == equipment.EquipmentBrandID).Select(eq => eq.BrandName).FirstOrDefault(),
                                     EquipmentTypeName = equipment.EquipmentTypeID == null ? null : dataContext.EquipmentTypes.Where(eq => eq.EquipmentTypeID == equipment.EquipmentTypeID).Select(eq => eq.EquipmentTypeName).FirstOrDefault(),
                                     VATRate = equipment.VATRateID == null ? null : dataContext.VATRates.Where(vr => vr.VATRateID == equipment.VATRateID).Select(v => v.VATRateName).FirstOrDefault(),
                                     UpdatedUser = equipment.UpdatedUser,
                                     CreatedUser = equipment.CreatedUser,
                                     CreatedAt = equipment.CreatedAt,
                                     UpdatedAt = equipment.UpdatedAt,
                                     EquipmentPriceExternal =  equipment.EquipmentPriceExternal ,
                                     Comments = equipment.Comments,
                                     EquipmentInvestmentPrice = equipment.EquipmentInvestmentPrice,
                                     ExternalReference = equipment.ExternalReference,
                                 }).OrderBy(e => e.EquipmentModelName).ToList();

                    // Caching is skipped when the global disable flag says so or when the
                    // DisableCacheByKey setting contains this key, compared case-insensitively.
                    // The setting must be present, because a missing key makes DisableCacheString
                    // null and this line throws.
                    if (IsAllowCache == false && !DisableCacheString.ToLower().Contains(strCacheKey.ToLower()))
                    {
                        // The list is kept for 1440 minutes (24 hours); Addequipment,
                        // Updateequipment and Deleteequipment remove this key so the next call
                        // reloads from the database.
                        cacheProvider.Set(keyname:strCacheKey, objectname: result, minutes: 1440);
                    }

                }
            }
            catch (Exception ex)
            {
                // Nothing is cached when the query fails, because Set only runs after the query
                // completes. The failure is logged and rethrown like the other reads.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", CommanMethods.ExceptionType.System.ToString(), "EquipmentRepository/GetALLEquipment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get ALL Equipment.");
                throw ex;
            }

            // The list is ordered by model name on both paths, because the cached copy was
            // produced by the same sorted query.
            return result;
        }
        /// <summary>
        /// Add new Equipment
        /// </summary>
        /// <param name="equipmentModel"></param>
        /// <returns></returns>
        public int Addequipment(EquipmentModel equipmentModel)
        {
            // Maps the model onto a new entity and saves it. UpdatedUser and UpdatedAt are not
            // copied, so a new row starts with those fields unset.
            try
            {
                Equipment equipment = new Equipment();
                // AddNewEquipmentForWebservice never sets EquipmentID on its add path, so there
                // the entity receives the model's default.
                equipment.EquipmentID = equipmentModel.EquipmentID;
                equipment.EquipmentBrandID = equipmentModel.EquipmentBrandID;
                equipment.EquipmentModelName = equipmentModel.EquipmentModelName;
                equipment.EquipmentDescription = equipmentModel.EquipmentDescription;
                equipment.EquipmentTypeID = equipmentModel.EquipmentTypeID;
                equipment.EquipmentCode = equipmentModel.EquipmentCode;
                equipment.EquipmentTemplateCode = equipmentModel.EquipmentTemplateCode;
                equipment.EquipmentPrice = equipmentModel.EquipmentPrice;
                equipment.VATRateID = equipmentModel.VATRateID;
                equipment.IsActive = equipmentModel.IsActive;
                equipment.CreatedUser = equipmentModel.CreatedUser;
                // The creation time comes from the server clock here, so any CreatedAt on the
                // incoming model is ignored.
                equipment.CreatedAt = DateTime.Now;
                equipment.EquipmentPriceExternal = equipmentModel.EquipmentPriceExternal;
                equipment.Comments = equipmentModel.Comments;
                equipment.EquipmentInvestmentPrice = equipmentModel.EquipmentInvestmentPrice;
                equipment.ExternalReference = equipmentModel.ExternalReference;
                // New rows always start undeleted, whatever the model says.
                equipment.IsDeleted = false;
                AddNew(equipment);
                // The cached full list is dropped only after AddNew succeeds, so a failed insert
                // leaves the cache as it was.
                cacheProvider.Remove("GetALLEquipment");
                // EquipmentID is read after AddNew, so it holds whatever key the save gave the
                // entity; a validation failure returns 0 instead, which callers must treat as "not
                // added".
                return equipment.EquipmentID;

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string msg = string.Empty;

                // Example: one invalid entity with two failing properties yields a header line
                // naming the entity type and its state, followed by two "- Property" lines, each
                // holding the property name and the message Entity Framework reported for it.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    msg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        msg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                // The validation summary built above is logged as the description, in place of the
                // fixed text the other methods use.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", CommanMethods.ExceptionType.System.ToString(), "EquipmentRepository/Addequipment", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), msg);
                // Validation failures are logged and reported as 0, not thrown; any other
                // exception is rethrown. The message keeps only the last failing entity, because
                // msg is reassigned on each outer pass.
                return 0;
            }
            catch (Exception ex)
            {
                // Non-validation exceptions leave this method without a log entry from here,
                // unlike the read methods, and the cache is left untouched.
                throw ex;
            }
        }

        /// <summary>
        /// Update equipment
        /// </summary>
        /// <param name="equipmentModel"></param>
        /// <returns></returns>        
        public bool Updateequipment(EquipmentModel equipmentModel)
        {

            // Only the columns assigned below are overwritten. CreatedUser and CreatedAt are never
            // touched, so the creation record survives every update.
            try
            {
                // The row is loaded into the tracked context and edited in place. If no row has
                // this ID, equipment is null and the first assignment throws, which reaches the
                // caller through the general catch.
                Equipment equipment = dataContext.Equipments.FirstOrDefault(equipmentObj => equipmentObj.EquipmentID == equipmentModel.EquipmentID);
                {
                    // Writes back the same key the row was found by, so the row's identity does
                    // not change.
                    equipment.EquipmentID = equipmentModel.EquipmentID;
                    equipment.EquipmentBrandID = equipmentModel.EquipmentBrandID;
                    equipment.EquipmentModelName = equipmentModel.EquipmentModelName;
                    equipment.EquipmentDescription = equipmentModel.EquipmentDescription;
                    equipment.EquipmentTypeID = equipmentModel.EquipmentTypeID;
                    equipment.EquipmentCode = equipmentModel.EquipmentCode;
                    equipment.EquipmentTemplateCode = equipmentModel.EquipmentTemplateCode;
                    equipment.EquipmentPrice = equipmentModel.EquipmentPrice;
                    equipment.VATRateID = equipmentModel.VATRateID;
                    equipment.IsActive = equipmentModel.IsActive;
                    equipment.UpdatedUser = equipmentModel.UpdatedUser;
                    // Uses the server clock as Addequipment does, so the model's UpdatedAt is
                    // ignored.
                    equipment.UpdatedAt = DateTime.Now;
                    equipment.EquipmentPriceExternal = equipmentModel.EquipmentPriceExternal;
                    equipment.Comments = equipmentModel.Comments;
                    equipment.EquipmentInvestmentPrice = equipmentModel.EquipmentInvestmentPrice;
                    equipment.ExternalReference = equipmentModel.ExternalReference;
                    // Saving through this method always clears the soft-delete flag, so updating a
                    // deleted item restores it.
                    equipment.IsDeleted = false;

                    // The cache key is cleared only after Update returns, so a failed save leaves
                    // the cached list as it was.
                    Update(equipment);
                    cacheProvider.Remove("GetALLEquipment");
                    return true;
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds the message the same way as Addequipment and logs it under this method's
                // action path.
                string msg = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    msg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        msg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", CommanMethods.ExceptionType.System.ToString(), "EquipmentRepository/Updateequipment", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), msg);
                // Validation failures return false after logging; other exceptions are rethrown,
                // so false means only "invalid data".
                return false;
            }
            catch (Exception ex)
            {
                // As in Addequipment, other exceptions, including the one raised when no row
                // matches, reach the caller without being logged here.
                throw ex;
            }
        }

        /// <summary>
        /// IS Equipment  Exists 
        /// </summary>
        /// <param name="equipmentID"></param>
        /// <param name="equipmentBrandID"></param>
        /// <param name="equipmentTypeID"></param>
        /// <param name="equipmentCode"></param>
        /// <param name="equipmentDescription"></param>
        /// <returns></returns>
        public bool IsequipmentExists(int equipmentID, int equipmentBrandID, int equipmentTypeID, string equipmentCode, string equipmentDescription)
        {
            // Brand and type arrive as plain int while the stored IDs can be null, so a row with
            // no brand or no type never matches. Example: checking brand 3, type 5, code "A1" and
            // description "Pump" with equipmentID 12 is true only if some other row, not 12, has
            // all four values equal.
            bool reult;
            try
            {
                // The row with equipmentID itself is excluded so an item being edited is not
                // reported as a duplicate of itself; pass 0 when checking a new item. All four of
                // brand, type, code and description must match, and the check includes
                // soft-deleted rows.
                reult = GetifAny(qc => qc.EquipmentID != equipmentID && qc.EquipmentBrandID == equipmentBrandID && qc.EquipmentTypeID == equipmentTypeID && qc.EquipmentCode == equipmentCode && qc.EquipmentDescription == equipmentDescription);

            }
            catch (Exception ex)
            {
                // Logged with this method's action path and rethrown, so callers never receive a
                // false that actually means the query failed.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", CommanMethods.ExceptionType.System.ToString(), "EquipmentRepository/IsequipmentExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is equipment  Exists Or Not.");
                throw ex;
            }
            return reult;
        }

        /// <summary>
        /// Delete Equipment
        /// </summary>
        /// <param name="EquipmentID"></param>
        /// <returns></returns>
        public bool Deleteequipment(int EquipmentID)
        {
            // Loads the row through the base repository's GetBy, so an already-deleted row is
            // found too. Deleting it again rewrites the same flags and still clears the cache.
            try
            {
                // An unknown ID is not an error: nothing is changed and true is still returned.
                Equipment equipment = GetBy(qc => qc.EquipmentID == EquipmentID);
                if (equipment != null)
                {
                    // Deletion is soft: the row stays, marked deleted and inactive, so
                    // external-reference lookups still find it.
                    equipment.IsDeleted = true;
                    equipment.IsActive = false;
                    // Saved through the same Update helper as Updateequipment, but UpdatedUser and
                    // UpdatedAt are left as they were, so a deletion leaves no user or time trace
                    // in the row.
                    Update(equipment);
                    cacheProvider.Remove("GetALLEquipment");
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including one from Update, is logged and rethrown, so this method
                // either returns true or throws.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", CommanMethods.ExceptionType.System.ToString(), "EquipmentRepository/Deleteequipment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Equipment.");
                throw ex;
            }
        }

        /// <summary>
        /// Get Equipment model list by brand id
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public IList<EquipmentModel> GetEquipmentModelListByBrandID(int Id)
        {
            List<EquipmentModel> result;
            ErrorLogHandling errorLog;
            IList<EquipmentModel> equipmentList;

            // The brand lookup joins on the same ID the filter uses, so EquipmentBrandName is the
            // name of brand Id, or null if no Brands row has it. Type and VAT lookups have no null
            // guard here; a null foreign key simply finds no row and gives null. IsDeleted is
            // copied, and the filter makes it false for every item.
            try
            {
                // Unlike GetALLEquipment, this list is never cached and returns inactive items
                // too; only deleted rows are left out.
                result = dataContext.Equipments
             .Where(equipment => equipment.EquipmentBrandID == Id && equipment.IsDeleted == false)
             .Select(equipment => new EquipmentModel()
             {
                 EquipmentID = equipment.EquipmentID,
                 EquipmentBrandID = equipment.EquipmentBrandID,
                 EquipmentModelName = equipment.EquipmentModelName,
                 EquipmentDescription = equipment.EquipmentDescription,
                 EquipmentTypeID = equipment.EquipmentTypeID,
                 EquipmentCode = equipment.EquipmentCode,
                 EquipmentTemplateCode = equipment.EquipmentTemplateCode,
                 EquipmentPrice = equipment.EquipmentPrice,
                 VATRateID = equipment.VATRateID,
                 IsActive = equipment.IsActive,
                 EquipmentBrandName = dataContext.Brands.Where(bn => bn.BrandID == equipment.EquipmentBrandID).Select(eq => eq.BrandName).FirstOrDefault(),
                 EquipmentTypeName = dataContext.EquipmentTypes.Where(eq => eq.EquipmentTypeID == equipment.EquipmentTypeID).Select(eq => eq.EquipmentTypeName).FirstOrDefault(),
                 VATRate = dataContext.VATRates.Where(vr => vr.VATRateID == equipment.VATRateID).Select(v => v.VATRateName).FirstOrDefault(),
                 UpdatedUser = equipment.UpdatedUser,
                 CreatedUser = equipment.CreatedUser,
                 CreatedAt = equipment.CreatedAt,
                 UpdatedAt = equipment.UpdatedAt,
                 EquipmentPriceExternal = equipment.EquipmentPriceExternal ,
                 Comments = equipment.Comments,
                 EquipmentInvestmentPrice = equipment.EquipmentInvestmentPrice,
                 ExternalReference = equipment.ExternalReference,
                 IsDeleted = equipment.IsDeleted
             }).OrderBy(e => e.EquipmentModelName).ToList();

                // ToList has already built a new list for this call, so callers may change it
                // freely, unlike the shared cached list from GetALLEquipment.
                equipmentList = result;

            }
            catch (Exception ex)
            {
                // Logged and rethrown, so no partial list is ever returned.
                errorLog = new ErrorLogHandling();
                errorLog.SaveError("", CommanMethods.ExceptionType.System.ToString(), "EquipmentRepository/GetEquipmentModelListByBrandID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get EquipmentModelListBy BrandID.");
                throw ex;
            }
            return equipmentList;
        }

        /// <summary>
        /// Get All Active Equipment Model List By Brand
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="categoryID"></param>
        /// <returns></returns>
        public IList<EquipmentModel> GetActiveEquipmentModelListByBrand(int Id, int categoryID)
        {
            // Rows come from a stored procedure through SqlQuery on
            // EquipmentBrandModelWithOtherDatas, not from the Equipments table. The brand, type
            // and VAT names are therefore read from the procedure's result columns. The C# side
            // adds no IsActive or IsDeleted filter of its own, so which rows appear depends
            // entirely on the procedure.
            try
            {
                // If categoryID matches no category, quoteCat is null and the next line throws,
                // which is logged and rethrown.
                var quoteCat = dataContext.QuoteCategories.Where(c => c.QuoteCategoryID == categoryID).FirstOrDefault();
                // The stored procedure takes the brand ID and the category's EquipmentTypesIDs
                // value as positional parameters @p0 and @p1, so their order must match the
                // procedure.
                var result = dataContext.EquipmentBrandModelWithOtherDatas.SqlQuery("dbo.GetAllEquipmentModelByBrandID @p0,@p1", Id, quoteCat.EquipmentTypesIDs);
                // The query has not run yet; it executes here when ToList enumerates it, and
                // sorting happens in memory. ExternalReference is not copied, so it is empty in
                // this result.
                var result1 = result.Select(equipment => new EquipmentModel()
                {
                    EquipmentID = equipment.EquipmentID,
                    EquipmentBrandID = equipment.EquipmentBrandID,
                    EquipmentModelName = equipment.EquipmentModelName,
                    EquipmentDescription = equipment.EquipmentDescription,
                    EquipmentTypeID = equipment.EquipmentTypeID,
                    EquipmentCode = equipment.EquipmentCode,
                    EquipmentTemplateCode = equipment.EquipmentTemplateCode,
                    EquipmentPrice = equipment.EquipmentPrice,
                    VATRateID = equipment.VATRateID,
                    IsActive = equipment.IsActive,

                    EquipmentBrandName = equipment.EquipmentBrandName,
                    EquipmentTypeName = equipment.EquipmentTypeName,
                    VATRate = equipment.VATRate,
                    UpdatedUser = equipment.UpdatedUser,
                    CreatedUser = equipment.CreatedUser,
                    CreatedAt = equipment.CreatedAt,
                    UpdatedAt = equipment.UpdatedAt,
                    EquipmentPriceExternal = equipment.EquipmentPriceExternal,
                    Comments = equipment.Comments,
                    EquipmentInvestmentPrice = equipment.EquipmentInvestmentPrice,
                    IsDeleted = equipment.IsDeleted
                }).OrderBy(e => e.EquipmentModelName).ToList();

                // A new sorted list is built on each call, and nothing here is cached.
                return result1;
            }
            catch (Exception ex)
            {
                // A missing category, a procedure error or a mapping error all end up here, where
                // they are logged under this method's action path and rethrown.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", CommanMethods.ExceptionType.System.ToString(), "EquipmentRepository/GetActiveEquipmentModelListByBrand", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get GetActiveEquipmentModelListByBrand BrandID.");
                throw ex;
            }
        }

        /// <summary>
        /// Get Brand id by equipment id
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public int GetBrandIdByEquipMentId(int Id)
        {
            // The query filters only on the ID, so soft-deleted items are included. Because both
            // cases give 0, callers cannot tell "no brand" from "no such equipment" by this value.
            int result;
            ErrorLogHandling errorLog;

            try
            {
                // An unknown ID or a null brand ends up as 0, because FirstOrDefault yields null
                // and Convert.ToInt32(null) is 0.
                result = Convert.ToInt32(dataContext.Equipments.Where(equipment => equipment.EquipmentID == Id).Select(equipment => equipment.EquipmentBrandID).FirstOrDefault());

            }
            catch (Exception ex)
            {
                // Logged and rethrown, like the other lookups.
                errorLog = new ErrorLogHandling();
                errorLog.SaveError("", CommanMethods.ExceptionType.System.ToString(), "EquipmentRepository/GetBrandIdByEquipMentId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get BrandId By EquipMentId.");
                throw ex;
            }
            return result;
        }
        /// <summary>
        /// Get  equipment price by equipment I
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public Decimal GetEquipmentPriceByEquipmentID(int Id)
        {
            Decimal result;
            ErrorLogHandling errorLog;

            try
            {
                // An unknown or soft-deleted ID returns 0 rather than throwing, so a zero price
                // can mean "not found".
                result = dataContext.Equipments.Where(equipment => equipment.EquipmentID == Id && equipment.IsDeleted == false).Select(equipment => equipment.EquipmentPrice).FirstOrDefault();

            }
            catch (Exception ex)
            {
                // Logged and rethrown. A database failure throws rather than returning the 0 used
                // for "not found".
                errorLog = new ErrorLogHandling();
                errorLog.SaveError("", CommanMethods.ExceptionType.System.ToString(), "EquipmentRepository/GetEquipmentPriceByEquipmentID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetEquipmentPriceByEquipmentID.");
                throw ex;
            }
            return result;
        }





        /// <summary>
        /// Add new equipment
        /// </summary>
        /// <param name="requestEquipmentModel"></param>
        /// <param name="UserId"></param>
        /// <returns></returns>
        public ResponseEquipmentWebserviceModel AddNewEquipmentForWebservice(RequestEquipmentModel requestEquipmentModel, int UserId)
        {
            // One response object leaves through every exit, including the catch. Each path fills
            // EmailAddress, CustomMessage, SystemMessage, ActionName and ErrorType. Only the add
            // and update paths, a failed update included, set EquipmentID.
            ResponseEquipmentWebserviceModel responseEquipmentWebserviceModel = new ResponseEquipmentWebserviceModel();
            ErrorLogHandling errorLog = new ErrorLogHandling();
            try
            {
                // These repositories are used only for their IsExternalReferenceExists checks. The
                // IDs themselves are then read through this repository's own dataContext.
                IVATRateRepository VATRateRepository = new VATRateRepository();
                IBrandRepository BrandRepository = new BrandRepository();
                IEquipmentTypeRepository EquipmentTypeRepository = new EquipmentTypeRepository();
                // Collects the checked values. The checks run in a fixed order: VAT rate, brand,
                // type, model name, description, then price. The first failure returns, so a
                // request with several problems reports only the first. Example: a blank VAT
                // reference and an unknown brand reference produce the brand message, and nothing
                // is written.
                EquipmentModel equipmentModels = new EquipmentModel();



                // Each optional reference (VAT rate, brand, type) is checked for existence first;
                // an unknown value stops the whole import with a Custom error, and a blank value
                // stores null.
                if (!string.IsNullOrWhiteSpace(requestEquipmentModel.VATRateExternalReference))
                {

                    // Existence is checked first so an unknown reference can be reported by name.
                    // If several VAT rates share the reference, the FirstOrDefault below takes the
                    // first one returned.
                    bool isVATRateExternalReference = VATRateRepository.IsExternalReferenceExists(requestEquipmentModel.VATRateExternalReference);
                    if (isVATRateExternalReference)
                    {
                        equipmentModels.VATRateID = dataContext.VATRates.Where(vr => vr.ExternalReference == requestEquipmentModel.VATRateExternalReference).Select(vr => vr.VATRateID).FirstOrDefault();

                    }
                    else
                    {

                        // Custom errors echo the request's EmailAddress and leave SystemMessage
                        // empty. Nothing has been written to the database at this point.
                        responseEquipmentWebserviceModel.EmailAddress = requestEquipmentModel.EmailAddress;
                        responseEquipmentWebserviceModel.CustomMessage = "This VATRateExternalReference is not available in the database.";
                        responseEquipmentWebserviceModel.SystemMessage = "";
                        responseEquipmentWebserviceModel.ActionName = "EquipmentRepository/AddNewEquipmentForWebservice";
                        responseEquipmentWebserviceModel.ErrorType = "Custom";
                        return responseEquipmentWebserviceModel;
                    }
                }
                else
                {

                    equipmentModels.VATRateID = null;
                }

                // The brand is resolved the same way as the VAT rate, against the
                // ExternalReference column of Brands.
                if (!string.IsNullOrWhiteSpace(requestEquipmentModel.EquipmentBrandExternalReference))
                {

                    bool isEquipmentBrandExternalReference = BrandRepository.IsExternalReferenceExists(requestEquipmentModel.EquipmentBrandExternalReference);
                    if (isEquipmentBrandExternalReference)
                    {
                        equipmentModels.EquipmentBrandID = dataContext.Brands.Where(vr => vr.ExternalReference == requestEquipmentModel.EquipmentBrandExternalReference).Select(vr => vr.BrandID).FirstOrDefault();

                    }
                    else
                    {

                        responseEquipmentWebserviceModel.EmailAddress = requestEquipmentModel.EmailAddress;
                        responseEquipmentWebserviceModel.CustomMessage = "This EquipmentBrandExternalReference is not available in the database.";
                        responseEquipmentWebserviceModel.SystemMessage = "";
                        responseEquipmentWebserviceModel.ActionName = "EquipmentRepository/AddNewEquipmentForWebservice";
                        responseEquipmentWebserviceModel.ErrorType = "Custom";
                        return responseEquipmentWebserviceModel;
                    }
                }
                else
                {

                    equipmentModels.EquipmentBrandID = null;
                }

                // The type is resolved the same way, against the ExternalReference column of
                // EquipmentTypes.
                if (!string.IsNullOrWhiteSpace(requestEquipmentModel.EquipmentTypeExternalReference))
                {

                    bool isEquipmentTypeRepositoryExternalReference = EquipmentTypeRepository.IsExternalReferenceExists(requestEquipmentModel.EquipmentTypeExternalReference);
                    if (isEquipmentTypeRepositoryExternalReference)
                    {
                        equipmentModels.EquipmentTypeID = dataContext.EquipmentTypes.Where(vr => vr.ExternalReference == requestEquipmentModel.EquipmentTypeExternalReference).Select(vr => vr.EquipmentTypeID).FirstOrDefault();

                    }
                    else
                    {

                        responseEquipmentWebserviceModel.EmailAddress = requestEquipmentModel.EmailAddress;
                        responseEquipmentWebserviceModel.CustomMessage = "This EquipmentTypeExternalReference is not available in the database.";
                        responseEquipmentWebserviceModel.SystemMessage = "";
                        responseEquipmentWebserviceModel.ActionName = "EquipmentRepository/AddNewEquipmentForWebservice";
                        responseEquipmentWebserviceModel.ErrorType = "Custom";
                        return responseEquipmentWebserviceModel;
                    }
                }
                else
                {

                    equipmentModels.EquipmentTypeID = null;
                }


                // The model name and description are required. Whitespace-only values count as
                // missing, and accepted values are stored exactly as sent, without trimming.
                if (!string.IsNullOrWhiteSpace(requestEquipmentModel.EquipmentModelName))
                {

                    equipmentModels.EquipmentModelName = requestEquipmentModel.EquipmentModelName;

                }
                else
                {
                    responseEquipmentWebserviceModel.EmailAddress = requestEquipmentModel.EmailAddress;
                    responseEquipmentWebserviceModel.CustomMessage = "Please enter the equipment model name.";
                    responseEquipmentWebserviceModel.SystemMessage = "";
                    responseEquipmentWebserviceModel.ActionName = "EquipmentRepository/AddNewEquipmentForWebservice";
                    responseEquipmentWebserviceModel.ErrorType = "Custom";
                    return responseEquipmentWebserviceModel;
                }

                if (!string.IsNullOrWhiteSpace(requestEquipmentModel.EquipmentDescription))
                {

                    equipmentModels.EquipmentDescription = requestEquipmentModel.EquipmentDescription;
                }
                else
                {

                    responseEquipmentWebserviceModel.EmailAddress = requestEquipmentModel.EmailAddress;
                    responseEquipmentWebserviceModel.CustomMessage = "Please enter the equipment description.";
                    responseEquipmentWebserviceModel.SystemMessage = "";
                    responseEquipmentWebserviceModel.ActionName = "EquipmentRepository/AddNewEquipmentForWebservice";
                    responseEquipmentWebserviceModel.ErrorType = "Custom";
                    return responseEquipmentWebserviceModel;
                }
                // A price of exactly 0 is rejected as missing; negative prices pass.
                if (requestEquipmentModel.EquipmentPrice != 0)
                {

                    equipmentModels.EquipmentPrice = requestEquipmentModel.EquipmentPrice;
                }
                else
                {

                    responseEquipmentWebserviceModel.EmailAddress = requestEquipmentModel.EmailAddress;
                    responseEquipmentWebserviceModel.CustomMessage = "Please enter the equipment price.";
                    responseEquipmentWebserviceModel.SystemMessage = "";
                    responseEquipmentWebserviceModel.ActionName = "EquipmentRepository/AddNewEquipmentForWebservice";
                    responseEquipmentWebserviceModel.ErrorType = "Custom";
                    return responseEquipmentWebserviceModel;
                }

                // Investment price is optional; 0 is stored as 0.
                if (requestEquipmentModel.EquipmentInvestmentPrice != 0)
                {

                    // Both branches of this check store the same value the request carries, 0
                    // included, so the test does not change the result.
                    equipmentModels.EquipmentInvestmentPrice = requestEquipmentModel.EquipmentInvestmentPrice;
                }
                else
                {

                    equipmentModels.EquipmentInvestmentPrice = 0;
                }

                // Copies the flag unchanged; the if/else has the same effect as a direct
                // assignment.
                if (requestEquipmentModel.IsActive)
                {

                    equipmentModels.IsActive = true;
                }
                else
                {
                    equipmentModels.IsActive = false;
                }

                // Code and template code turn blank or whitespace-only input into null. Comments
                // and EquipmentPriceExternal further down are copied without any check.
                if (!string.IsNullOrWhiteSpace(requestEquipmentModel.EquipmentCode))
                {

                    equipmentModels.EquipmentCode = requestEquipmentModel.EquipmentCode;
                }
                else
                {

                    equipmentModels.EquipmentCode = null;
                }
                equipmentModels.EquipmentPriceExternal =(requestEquipmentModel.EquipmentPriceExternal);
                equipmentModels.Comments = requestEquipmentModel.Comments;

                if (!string.IsNullOrWhiteSpace(requestEquipmentModel.EquipmentTemplateCode))
                {

                    equipmentModels.EquipmentTemplateCode = requestEquipmentModel.EquipmentTemplateCode;
                }
                else
                {
                    equipmentModels.EquipmentTemplateCode = null;
                }

                // The external reference decides add or update: a new reference creates the item,
                // a known one overwrites the matching row, soft-deleted rows included, which
                // Updateequipment then restores.
                if (!string.IsNullOrWhiteSpace(requestEquipmentModel.ExternalReference))
                {
                    // Uses this repository's own IsExternalReferenceExists, which also matches
                    // soft-deleted rows.
                    bool isExternalReferencecode = IsExternalReferenceExists(requestEquipmentModel.ExternalReference);
                    if (isExternalReferencecode == false)
                    {

                        equipmentModels.ExternalReference = requestEquipmentModel.ExternalReference;
                        // CreatedUser comes from the UserId argument. The CreatedAt set on the
                        // next line is replaced by Addequipment's own clock reading.
                        equipmentModels.CreatedUser = UserId;
                        equipmentModels.CreatedAt = DateTime.Now;
                        // Addequipment returns 0 on validation failure, but the success message is
                        // still set, so callers should check EquipmentID.
                        int result = Addequipment(equipmentModels);

                        responseEquipmentWebserviceModel.EquipmentID = result;
                        responseEquipmentWebserviceModel.EmailAddress = requestEquipmentModel.EmailAddress;
                        responseEquipmentWebserviceModel.CustomMessage = "The Equipment was added successfully.";
                        responseEquipmentWebserviceModel.SystemMessage = "";
                        responseEquipmentWebserviceModel.ActionName = "EquipmentRepository/AddNewEquipmentForWebservice";
                        responseEquipmentWebserviceModel.ErrorType = "";
                    }
                    else
                    {

                        // UpdatedUser comes from UserId, and the UpdatedAt set below is again
                        // replaced by Updateequipment's own clock reading. CreatedUser stays unset
                        // on this model, which has no effect because Updateequipment does not copy
                        // it.
                        equipmentModels.ExternalReference = requestEquipmentModel.ExternalReference;
                        equipmentModels.UpdatedUser = UserId;
                        equipmentModels.UpdatedAt = DateTime.Now;
                        // If several rows share this reference, the first one found is updated.
                        int result = dataContext.Equipments.Where(u => u.ExternalReference == requestEquipmentModel.ExternalReference).Select(u => u.EquipmentID).FirstOrDefault();
                        // Supplies the ID that Updateequipment uses to find the row. It points at
                        // an existing row because the existence check above has just matched this
                        // reference.
                        equipmentModels.EquipmentID = result;
                        // A validation failure returns a Custom error instead of the success
                        // message. Fields absent from the request are overwritten
                        // with the model's defaults or nulls, not kept from the stored row.
                        if (!Updateequipment(equipmentModels))
                        {
                            responseEquipmentWebserviceModel.EquipmentID = result;
                            responseEquipmentWebserviceModel.EmailAddress = requestEquipmentModel.EmailAddress;
                            responseEquipmentWebserviceModel.CustomMessage = "The Equipment could not be updated because its data is not valid.";
                            responseEquipmentWebserviceModel.SystemMessage = "";
                            responseEquipmentWebserviceModel.ActionName = "EquipmentRepository/AddNewEquipmentForWebservice";
                            responseEquipmentWebserviceModel.ErrorType = "Custom";
                            return responseEquipmentWebserviceModel;
                        }

                        // The success response carries the ID of the row that was overwritten.
                        responseEquipmentWebserviceModel.EquipmentID = result;
                        responseEquipmentWebserviceModel.EmailAddress = requestEquipmentModel.EmailAddress;
                        responseEquipmentWebserviceModel.CustomMessage = "The Equipment was updated successfully.";
                        responseEquipmentWebserviceModel.SystemMessage = "";
                        responseEquipmentWebserviceModel.ActionName = "EquipmentRepository/AddNewEquipmentForWebservice";
                        responseEquipmentWebserviceModel.ErrorType = "";
                    }
                }
                else
                {

                    // A blank reference always creates a new row, so repeated imports without a
                    // reference add duplicates.
                    equipmentModels.ExternalReference = requestEquipmentModel.ExternalReference;
                    // Follows the same add path as a new reference, but leaves no external
                    // reference that a later import could match.
                    equipmentModels.CreatedUser = UserId;
                    equipmentModels.CreatedAt = DateTime.Now;
                    int result = Addequipment(equipmentModels);

                    responseEquipmentWebserviceModel.EquipmentID = result;
                    responseEquipmentWebserviceModel.EmailAddress = requestEquipmentModel.EmailAddress;
                    responseEquipmentWebserviceModel.CustomMessage = "The Equipment was added successfully.";
                    responseEquipmentWebserviceModel.SystemMessage = "";
                    responseEquipmentWebserviceModel.ActionName = "EquipmentRepository/AddNewEquipmentForWebservice";
                    responseEquipmentWebserviceModel.ErrorType = "";
                }
                // Reached after either an add or an update. Both paths set ErrorType to empty to
                // mark success.
                return responseEquipmentWebserviceModel;
            }
            catch (Exception e)
            {

                // Any exception from the steps above, including ones rethrown by Addequipment,
                // Updateequipment or IsExternalReferenceExists, becomes a response with ErrorType
                // System and the exception message in SystemMessage. The caller receives these
                // failures as data rather than as exceptions.
                responseEquipmentWebserviceModel.EmailAddress = requestEquipmentModel.EmailAddress;
                responseEquipmentWebserviceModel.CustomMessage = "Error generating at Add New Equipment For Web service.";
                responseEquipmentWebserviceModel.SystemMessage = e.Message.ToString();
                responseEquipmentWebserviceModel.ActionName = "EquipmentRepository/AddNewEquipmentForWebservice";
                responseEquipmentWebserviceModel.ErrorType = CommanMethods.ExceptionType.System.ToString();
                return responseEquipmentWebserviceModel;
            }
        }

        /// <summary>
        /// To check External Reference Exists or not
        /// </summary>
        /// <param name="externalReference"></param>
        /// <returns></returns>
        public bool IsExternalReferenceExists(string externalReference)
        {

            // Filled by one query per call; the comment below describes what it loads.
            List<Equipment> equipments;
            ErrorLogHandling errorLog;
            try
            {
                // All matching rows are loaded only to count them; soft-deleted rows are included.
                // A null reference compares as SQL NULL under Entity Framework's default null
                // handling.
                equipments = dataContext.Equipments.Where(u => u.ExternalReference == externalReference).ToList();
                // Count() runs on the list already in memory, so any matching row gives true.
                if (equipments.Count() > 0)
                {

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Logged and rethrown. When called from AddNewEquipmentForWebservice, this failure
                // reaches the import's catch and becomes its System response.
                errorLog = new ErrorLogHandling();
                errorLog.SaveError("", CommanMethods.ExceptionType.System.ToString(), "EquipmentRepository/IsExternalReferenceExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is External Reference Exists Or Not");
                throw ex;
            }
        }
        #endregion
    }
}
