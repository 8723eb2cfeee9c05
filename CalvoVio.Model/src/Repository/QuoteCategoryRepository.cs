/*
 * Reads and writes quote categories through the base repository's data context, turning entity
 * rows into QuoteCategoryModel objects. The two list queries share a cache with the write methods:
 * a list query serves its stored result when one exists, and otherwise queries the database and
 * stores the result unless caching is switched off globally or for that key. Add, update and soft
 * delete remove both list keys after saving, so the next list call queries again. Most methods log
 * failures through ErrorLogHandling and rethrow; validation failures on add and update are logged
 * and reported through the return value instead.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class QuoteCategoryRepository : BaseRepository<QuoteCategory, CalvoVioDBContext>, IQuoteCategoryRepository
    {
        #region "Implementors"

        /// <summary>
        /// Created per repository instance; the keys it reads and removes are the literal method
        /// names used by the two list queries.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();

        /// <summary>
        /// Returns null when no row has the ID. It does not filter on IsDeleted, so a soft-deleted
        /// category is still returned.
        /// </summary>
        public QuoteCategoryModel GetQuoteCategoryByQuoteCategoryID(int quotecategoryId)
        {
            QuoteCategoryModel quotecategoryModel;
            try
            {
                // Where and Select are part of one LINQ to Entities query, so the ID filter and
                // the mapping to the model run in SQL, and FirstOrDefault fetches a single row.
                quotecategoryModel = dataContext.QuoteCategories.Where(quotecategory => quotecategory.QuoteCategoryID == quotecategoryId).Select(quotecategory => new QuoteCategoryModel
                {
                    QuoteCategoryID = quotecategory.QuoteCategoryID,
                    CategoryName = quotecategory.CategoryName,
                    CategoryDescription = quotecategory.CategoryDescription,
                    IsActive = quotecategory.IsActive,
                    CreatedUser = quotecategory.CreatedUser,
                    UpdatedUser = quotecategory.UpdatedUser,
                    CreatedAt = quotecategory.CreatedAt,
                    UpdatedAt = quotecategory.UpdatedAt,
                    ItemGroupIDs = quotecategory.ItemGroupIDs,
                    EquipmentTypesIDs = quotecategory.EquipmentTypesIDs,
                    IsDeleted = quotecategory.IsDeleted,
                    IsSignedStatus = quotecategory.IsSignedStatus
                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                new CalvoVio.ErrorHanddling.ErrorLogHandling().SaveError(string.Empty, "System", "QuoteCategoryRepository/GetQuoteCategoryByQuoteCategoryID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Quote Category By Quote Category ID");
                throw ex;
            }
            return quotecategoryModel;
        }


        /// <summary>
        /// Returns every category not soft deleted, active or not, ordered by CategoryName.
        /// </summary>
        public IList<QuoteCategoryModel> GetAllQuoteCategory()
        {
            List<QuoteCategoryModel> categorymodel = new List<QuoteCategoryModel>();
            try
            {
                var cachekeyName = "";
                cachekeyName = "GetAllQuoteCategory";
                // These two settings only control whether a fresh result is stored. The cache
                // check below runs first, so a value already stored is returned even when caching
                // is switched off.
                var bisdisableCache = CommanMethods.IsDisableCache();
                var DisableCacheByKey = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                if (cacheProvider.IsSet(cachekeyName))
                {
                    categorymodel = (List<QuoteCategoryModel>)cacheProvider.Get(cachekeyName);
                    return categorymodel;
                }

                // Filtering and ordering run in the database; ToList materializes the list that is
                // cached and returned.
                categorymodel = dataContext.QuoteCategories.Where(quotecategory => quotecategory.IsDeleted == false).Select(quotecategory => new QuoteCategoryModel
                {
                    QuoteCategoryID = quotecategory.QuoteCategoryID,
                    CategoryName = quotecategory.CategoryName,
                    CategoryDescription = quotecategory.CategoryDescription,
                    IsActive = quotecategory.IsActive,
                    CreatedUser = quotecategory.CreatedUser,
                    UpdatedUser = quotecategory.UpdatedUser,
                    CreatedAt = quotecategory.CreatedAt,
                    UpdatedAt = quotecategory.UpdatedAt,
                    ItemGroupIDs = quotecategory.ItemGroupIDs,
                    EquipmentTypesIDs = quotecategory.EquipmentTypesIDs,
                    IsDeleted = quotecategory.IsDeleted,
                    IsSignedStatus = quotecategory.IsSignedStatus
                }).OrderBy(qc => qc.CategoryName).ToList();


                // The key is matched as a case-insensitive substring of the DisableCacheByKey
                // setting, so a value such as "GetAllQuoteCategory,Other" stops storing for this
                // key.
                if (bisdisableCache == false && !DisableCacheByKey.ToLower().Contains(cachekeyName.ToLower()))
                {
                    // 1440 is the expiry value passed to CacheProvider.Set. Callers receive the
                    // same list object that is stored, so changing it also changes what later
                    // calls get from the cache.
                    cacheProvider.Set(cachekeyName, categorymodel, 1440);
                }
                return categorymodel;
            }
            catch (Exception ex)
            {
                new CalvoVio.ErrorHanddling.ErrorLogHandling().SaveError(string.Empty, "System", "QuoteCategoryRepository/GetAllQuoteCategory", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Quote Category");
                throw ex;
            }
        }

        /// <summary>
        /// Reads the same fields as GetAllQuoteCategory but takes its rows from the
        /// GetAllActiveQuoteCategories stored procedure, and caches them under a separate key.
        /// </summary>
        public IList<QuoteCategoryModel> GetAllActiveQuoteCategory()
        {
            List<QuoteCategoryModel> categorymodel = new List<QuoteCategoryModel>();
            try
            {
                var cachekeyName = "";
                cachekeyName = "GetAllActiveQuoteCategory";
                var bisdisableCache = CommanMethods.IsDisableCache();
                var DisableCacheByKey = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                if (cacheProvider.IsSet(cachekeyName))
                {
                    categorymodel = (List<QuoteCategoryModel>)cacheProvider.Get(cachekeyName);
                    return categorymodel;
                }

                // SqlQuery materializes the procedure's rows as QuoteCategory entities, so the
                // projection and the CategoryName ordering run in memory, not in SQL.
                categorymodel = dataContext.QuoteCategories.SqlQuery("GetAllActiveQuoteCategories").Select(quotecategory => new QuoteCategoryModel
                {
                    QuoteCategoryID = quotecategory.QuoteCategoryID,
                    CategoryName = quotecategory.CategoryName,
                    CategoryDescription = quotecategory.CategoryDescription,
                    IsActive = quotecategory.IsActive,
                    CreatedUser = quotecategory.CreatedUser,
                    UpdatedUser = quotecategory.UpdatedUser,
                    CreatedAt = quotecategory.CreatedAt,
                    UpdatedAt = quotecategory.UpdatedAt,
                    ItemGroupIDs = quotecategory.ItemGroupIDs,
                    EquipmentTypesIDs = quotecategory.EquipmentTypesIDs,
                    IsDeleted = quotecategory.IsDeleted,
                    IsSignedStatus = quotecategory.IsSignedStatus
                }).OrderBy(qc => qc.CategoryName).ToList();


                if (bisdisableCache == false && !DisableCacheByKey.ToLower().Contains(cachekeyName.ToLower()))
                {
                    cacheProvider.Set(cachekeyName, categorymodel, 1440);
                }
                return categorymodel;
            }
            catch (Exception ex)
            {
                new CalvoVio.ErrorHanddling.ErrorLogHandling().SaveError(string.Empty, "System", "QuoteCategoryRepository/GetAllActiveQuoteCategory", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Active Quote Category");
                throw ex;
            }
        }

        /// <summary>
        /// Returns the QuoteCategoryID the entity holds after AddNew. If entity validation fails,
        /// it returns 0 after logging.
        /// </summary>
        public int AddQuoteCategory(QuoteCategoryModel quotecategoryModel)
        {
            try
            {
                QuoteCategory quotecategoryObj = new QuoteCategory();
                quotecategoryObj.QuoteCategoryID = quotecategoryModel.QuoteCategoryID;
                quotecategoryObj.CategoryName = quotecategoryModel.CategoryName;
                quotecategoryObj.CategoryDescription = quotecategoryModel.CategoryDescription;
                quotecategoryObj.IsActive = quotecategoryModel.IsActive;
                quotecategoryObj.CreatedUser = quotecategoryModel.CreatedUser;
                quotecategoryObj.UpdatedUser = quotecategoryModel.UpdatedUser;
                // CreatedAt is set from the local server clock and IsDeleted is forced to false.
                // UpdatedAt is left unset on insert.
                quotecategoryObj.CreatedAt = DateTime.Now;
                quotecategoryObj.IsDeleted = false;
                // Trailing commas are removed from the ID lists, so "3,7," and "3,7,,," are both
                // stored as "3,7". A null list leaves the entity field unset, and an empty string
                // is stored as empty.
                if (quotecategoryModel.ItemGroupIDs != null)
                {
                    quotecategoryObj.ItemGroupIDs = quotecategoryModel.ItemGroupIDs.TrimEnd(',');
                }
                if (quotecategoryModel.EquipmentTypesIDs != null)
                {
                    quotecategoryObj.EquipmentTypesIDs = quotecategoryModel.EquipmentTypesIDs.TrimEnd(',');
                }
                quotecategoryObj.IsSignedStatus = quotecategoryModel.IsSignedStatus;
                AddNew(quotecategoryObj);
                // Both list keys are removed only after AddNew returns, so the next list call
                // queries the database and sees the new row.
                cacheProvider.Remove("GetAllQuoteCategory");
                cacheProvider.Remove("GetAllActiveQuoteCategory");
                return quotecategoryObj.QuoteCategoryID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                string newLine = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    newLine = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        newLine = newLine + System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        ve.PropertyName, ve.ErrorMessage);
                    }
                }
                new CalvoVio.ErrorHanddling.ErrorLogHandling().SaveError(string.Empty, "System", "QuoteCategoryRepository/AddQuoteCategory", e.StackTrace.ToString(), e.Message.ToString(), newLine);
                return 0;
            }
            catch (Exception ex)
            {
                // Any other exception is rethrown without being logged here.
                throw ex;
            }
        }
        /// <summary>
        /// Loads the tracked entity by ID, copies the editable fields onto it and saves.
        /// CreatedUser and CreatedAt keep their stored values.
        /// </summary>
        public bool UpdateQuoteCategory(QuoteCategoryModel quotecategoryModel)
        {
            try
            {
                QuoteCategory quotecategoryObj = dataContext.QuoteCategories.Where(qc => qc.QuoteCategoryID == quotecategoryModel.QuoteCategoryID).FirstOrDefault();
                quotecategoryObj.QuoteCategoryID = quotecategoryModel.QuoteCategoryID;
                quotecategoryObj.CategoryName = quotecategoryModel.CategoryName;
                quotecategoryObj.CategoryDescription = quotecategoryModel.CategoryDescription;
                quotecategoryObj.IsActive = quotecategoryModel.IsActive;
                quotecategoryObj.UpdatedUser = quotecategoryModel.UpdatedUser;
                quotecategoryObj.UpdatedAt = DateTime.Now;
                // When a list is null, the stored value is kept. This differs from insert, where
                // the field stays unset.
                if (quotecategoryModel.ItemGroupIDs != null)
                {
                    quotecategoryObj.ItemGroupIDs = quotecategoryModel.ItemGroupIDs.TrimEnd(',');
                }
                if (quotecategoryModel.EquipmentTypesIDs != null)
                {
                    quotecategoryObj.EquipmentTypesIDs = quotecategoryModel.EquipmentTypesIDs.TrimEnd(',');
                }
                // Saving through this method always clears IsDeleted, so updating a soft-deleted
                // category restores it.
                quotecategoryObj.IsDeleted = false;
                quotecategoryObj.IsSignedStatus = quotecategoryModel.IsSignedStatus;
                // Update is followed by removal of both list keys. A validation failure in Update
                // skips the removal and returns false.
                Update(quotecategoryObj);
                cacheProvider.Remove("GetAllQuoteCategory");
                cacheProvider.Remove("GetAllActiveQuoteCategory");
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                string newLine = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    newLine = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        newLine = newLine + System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        ve.PropertyName, ve.ErrorMessage);
                    }
                }
                new CalvoVio.ErrorHanddling.ErrorLogHandling().SaveError(string.Empty, "System", "QuoteCategoryRepository/UpdateQuoteCategory", e.StackTrace.ToString(), e.Message.ToString(), newLine);
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Soft delete: the row stays in the table with IsDeleted true and IsActive false, which
        /// drops it from GetAllQuoteCategory. It returns false without touching the cache when no
        /// row has the ID.
        /// </summary>
        public bool DeleteQuoteCategory(int quotecategoryId)
        {
            try
            {
                QuoteCategory sectionObj = GetBy(qc => qc.QuoteCategoryID == quotecategoryId);
                if (sectionObj != null)
                {
                    sectionObj.IsDeleted = true;
                    sectionObj.IsActive = false;
                    Update(sectionObj);
                    cacheProvider.Remove("GetAllQuoteCategory");
                    cacheProvider.Remove("GetAllActiveQuoteCategory");
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                new CalvoVio.ErrorHanddling.ErrorLogHandling().SaveError(string.Empty, "System", "QuoteCategoryRepository/DeleteQuoteCategory", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Quote Category");
                throw ex;
            }
        }
        /// <summary>
        /// True when another category, other than the given ID, already uses the name. On edit,
        /// passing the category's own ID lets it keep its name. For example, with category 5 named
        /// "Roofing", checking (5, "Roofing") is false unless a second row has that name.
        /// Soft-deleted rows are not excluded, so their names still count.
        /// </summary>
        public bool IsQuoteCategoryExists(int quotecategoryId, string categoryName)
        {
            try
            {
                // The name is compared with ==, which runs as SQL equality, so case handling
                // follows the database collation.
                return GetifAny(sc => (sc.QuoteCategoryID != quotecategoryId) && (sc.CategoryName == categoryName));
            }
            catch (Exception ex)
            {
                new CalvoVio.ErrorHanddling.ErrorLogHandling().SaveError(string.Empty, "System", "QuoteCategoryRepository/IsQuoteCategoryExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Quote Category Exists Or Not");
                throw ex;
            }
        }
        public IList<ItemGroupModel> GetAllItemGroupByItemGroupID(string addtionAndDeductionType, int quoteCategoryId)
        {
            var itemgroupList = dataContext.ItemGroups.SqlQuery("GetAllItemGroupByItemGroupType @p0,@p1", addtionAndDeductionType, quoteCategoryId);
            // The projection and the ItemGroupName ordering run in memory over the procedure's
            // rows, and ToList runs the query.
            var itemgroupModel = itemgroupList.Select(itemgroup => new ItemGroupModel
           {
               ItemGroupID = itemgroup.ItemGroupID,
               ItemGroupName = itemgroup.ItemGroupName,
               Description = itemgroup.Description,
               IsActive = itemgroup.IsActive,
               CreatedUser = itemgroup.CreatedUser,
               UpdatedUser = itemgroup.UpdatedUser,
               CreatedAt = itemgroup.CreatedAt,
               UpdatedAt = itemgroup.UpdatedAt,
               ItemGroupKindID = itemgroup.ItemGroupKindID
           }).OrderBy(a => a.ItemGroupName).ToList();

            return itemgroupModel;
        }
        #endregion
    }
}
