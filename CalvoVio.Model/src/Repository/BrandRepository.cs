/*
 * Reads and writes Brand rows through the inherited data context and base-class helpers, and maps
 * them to BrandModel objects for callers. The three list reads check the cache under a key first.
 * On a miss they query the database, sort by BrandName and store the result, unless caching is
 * switched off globally or through the DisableCacheByKey setting. Add, update and both delete
 * methods clear the GetAllBrands and GetAllActiveBrands keys after writing, so the next list read
 * queries again. Deletes are soft: rows stay in the table with IsDeleted set, and most failures
 * are logged through ErrorLogHandling and rethrown.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using System.Data.Entity.Validation;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using System.Configuration;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Brand Repository Implementation
    /// </summary>
    public class BrandRepository : BaseRepository<Brand, CalvoVioDBContext>, IBrandRepository
    {
        /// <summary>
        /// Holds the cache that the list reads fill; the write methods below remove keys from this
        /// same provider after changing a brand.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();

        /// <summary>
        /// Get All Brands
        /// </summary>
        /// <returns>List of brands</returns>
        public IList<BrandModel> GetAllBrands()
        {
            try
            {
                // Both switches are read on every call but only control whether a fresh result is
                // stored, so a list already cached is still returned until its key is removed or
                // it expires.
                bool IsDisableCache = CommanMethods.IsDisableCache();
                string cashDisableKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                List<BrandModel> objBrandModelList = new List<BrandModel>();
                string strKey = "";
                strKey = "GetAllBrands";
                // The cast requires that whatever sits under this key is a List<BrandModel>, which
                // is what the Set call below stores.
                if (cacheProvider.IsSet(strKey))
                {
                    objBrandModelList = (List<BrandModel>)cacheProvider.Get(strKey);
                }
                else
                {
                    // Only soft-deleted rows are excluded here, so brands with IsActive false are
                    // still in this list; the projection is part of the query and nothing is read
                    // until ToList.
                    var Brands = dataContext.Brands.Where(brand => brand.IsDeleted == false).Select(brand => new BrandModel
                    {
                        BrandID = brand.BrandID,
                        BrandName = brand.BrandName,
                        BrandDescription = brand.BrandDescription,
                        CreatedAt = brand.CreatedAt,
                        CreatedUser = brand.CreatedUser,
                        UpdatedAt = brand.UpdatedAt,
                        UpdatedUser = brand.UpdatedUser,
                        IsActive = brand.IsActive,
                        ExternalReference = brand.ExternalReference,
                    });
                    // Sorting by name runs in the same database query before the list is
                    // materialized and cached, so cached and fresh results come back in the same
                    // order.
                    objBrandModelList = Brands.OrderBy(b => b.BrandName).ToList();
                    // DisableCacheByKey is matched as a case-insensitive substring: a setting of
                    // "GetAllBrands,Other" lowers to text containing "getallbrands", so this list
                    // is never stored and each call queries the database.
                    if (IsDisableCache == false && cashDisableKey.ToLower().Contains(strKey.ToLower()) == false)
                        cacheProvider.Set(strKey, objBrandModelList, 1440);
                }
                return objBrandModelList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLogHandling = new ErrorLogHandling();
                // Logs the failure with a fixed user value and a location tag, then passes the
                // exception on to the caller.
                objLogHandling.SaveError("", "System", "BrandRepository/GetAllBrands", ex.StackTrace.ToString(), ex.Message.ToString(), @"Error generating at Get ALL Brands.");
                throw ex;
            }
        }

        /// <summary>
        /// Get All Active Brands
        /// </summary>
        /// <returns>List of active brands</returns>
        public IList<BrandModel> GetAllActiveBrands()
        {
            try
            {
                List<BrandModel> objBrandModelList = new List<BrandModel>();
                string strKey = "";
                strKey = "GetAllActiveBrands";
                bool IsDisableCache = CommanMethods.IsDisableCache();
                string cashDisableKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                if (cacheProvider.IsSet(strKey))
                {
                    objBrandModelList = (List<BrandModel>)cacheProvider.Get(strKey);
                }
                else
                {
                    // This filters on both IsActive and IsDeleted, so a brand deleted through
                    // UpdateIsDeletedBrand, which leaves IsActive set, is excluded as well.
                    var Brands = dataContext.Brands.Where(brand => brand.IsActive == true && brand.IsDeleted == false).Select(brand => new BrandModel
                    {
                        BrandID = brand.BrandID,
                        BrandName = brand.BrandName,
                        BrandDescription = brand.BrandDescription,
                        CreatedAt = brand.CreatedAt,
                        CreatedUser = brand.CreatedUser,
                        UpdatedAt = brand.UpdatedAt,
                        UpdatedUser = brand.UpdatedUser,
                        IsActive = brand.IsActive,
                        ExternalReference = brand.ExternalReference,
                    });
                    objBrandModelList = Brands.OrderBy(b => b.BrandName).ToList();
                    // Because matching is by substring, a setting naming only
                    // "GetAllActiveBrandsByEquipmentTypeID" also contains "getallactivebrands", so
                    // it turns off caching of this list too.
                    if (IsDisableCache == false && cashDisableKey.ToLower().Contains(strKey.ToLower()) == false)
                        cacheProvider.Set(strKey, objBrandModelList, 1440);

                }
                return objBrandModelList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLogHandling = new ErrorLogHandling();
                objLogHandling.SaveError("", "System", "BrandRepository/GetAllActiveBrands", ex.StackTrace.ToString(), ex.Message.ToString(), @"Error generating at Get All Active Brands.");
                throw ex;
            }
        }

        /// <summary>
        /// Get Brand By BrandID
        /// </summary>
        /// <param name="brandId"></param>
        /// <returns></returns>
        public BrandModel GetBrandByBrandID(int brandId)
        {
            try
            {
                // No IsDeleted or IsActive filter is applied, so a soft-deleted brand is still
                // returned by its ID; FirstOrDefault gives null when no row has that ID, and the
                // cache is neither read nor filled here.
                BrandModel BrandModel = dataContext.Brands.Where(brand => brand.BrandID == brandId).Select(brand => new BrandModel
                {
                    BrandID = brand.BrandID,
                    BrandName = brand.BrandName,
                    BrandDescription = brand.BrandDescription,
                    IsActive = brand.IsActive,
                    CreatedAt = brand.CreatedAt,
                    CreatedUser = brand.CreatedUser,
                    UpdatedAt = brand.UpdatedAt,
                    UpdatedUser = brand.UpdatedUser,
                    ExternalReference= brand.ExternalReference,
                }).FirstOrDefault();
                return BrandModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLogHandling = new ErrorLogHandling();
                objLogHandling.SaveError("", "System", "BrandRepository/GetBrandByBrandID", ex.StackTrace.ToString(), ex.Message.ToString(), @"Error generating at Get Brand By Brand ID");
                throw ex;
            }
        }
        
        /// <summary>
        /// Add New Brand
        /// </summary>
        /// <param name="brandModel"></param>
        /// <returns></returns>
        public int AddNewBrand(BrandModel brandModel)
        {
            try
            {
                // A new entity is built field by field rather than from the model, so BrandID is
                // not copied, UpdatedAt stays unset and CreatedAt is the server's local time
                // regardless of the model.
                Brand brand = new Brand();
                brand.BrandName = brandModel.BrandName;
                brand.BrandDescription = brandModel.BrandDescription;
                brand.IsActive = brandModel.IsActive;
                brand.CreatedUser = brandModel.CreatedUser;
                brand.UpdatedUser = brandModel.UpdatedUser;
                brand.CreatedAt = DateTime.Now;
                brand.IsDeleted = false;
                brand.ExternalReference = brandModel.ExternalReference;
                // The cache keys are cleared only after AddNew returns, so a failed insert leaves
                // the cached lists as they were.
                AddNew(brand);
                cacheProvider.Remove("GetAllBrands");
                cacheProvider.Remove("GetAllActiveBrands");
                // Returns the key the entity carries once AddNew has run; callers can tell a
                // validation failure by the 0 returned from the catch below.
                return brand.BrandID;
            }
            catch (DbEntityValidationException ex)
            {
                string exceptionMessage = string.Empty;
                // Turns the entity validation errors into readable text, one line per failing
                // property, which is logged in place of the generic exception message.
                foreach (var eve in ex.EntityValidationErrors)
                {
                    exceptionMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        exceptionMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objLogHandling = new ErrorLogHandling();
                objLogHandling.SaveError("", "System", "BrandRepository/AddNewBrand", ex.StackTrace.ToString(), ex.Message.ToString(), exceptionMessage);
                return 0;
            }
            catch (Exception ex)
            {
                // Other exceptions are rethrown here without being logged, unlike the validation
                // branch above.
                throw ex;
            }
        }
        
        /// <summary>
        /// Update Brand Information
        /// </summary>
        /// <param name="brandModel"></param>
        /// <returns></returns>
        public bool UpdateBrand(BrandModel brandModel)
        {
            try
            {
                // Loads the tracked entity and overwrites its fields from the model, so the model
                // must carry the BrandID of an existing row.
                Brand brand = dataContext.Brands.FirstOrDefault(brandobj => brandobj.BrandID == brandModel.BrandID);
                brand.BrandID = brandModel.BrandID;
                brand.BrandName = brandModel.BrandName;
                brand.IsActive = brandModel.IsActive;
                brand.BrandDescription = brandModel.BrandDescription;
                // CreatedUser is taken from the model, so a caller must send the original creator
                // back or it is replaced; CreatedAt is never touched by an update.
                brand.CreatedUser = brandModel.CreatedUser;
                brand.UpdatedUser = brandModel.UpdatedUser;
                brand.UpdatedAt = DateTime.Now;
                // Every update clears IsDeleted, so saving a soft-deleted brand through this
                // method brings it back into both cached lists.
                brand.IsDeleted = false;
                brand.ExternalReference = brandModel.ExternalReference;
                Update(brand);
                cacheProvider.Remove("GetAllBrands");
                cacheProvider.Remove("GetAllActiveBrands");
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                string exceptionMessage = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    exceptionMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        exceptionMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objLogHandling = new ErrorLogHandling();
                objLogHandling.SaveError("", "System", "BrandRepository/UpdateBrand", ex.StackTrace.ToString(), ex.Message.ToString(), exceptionMessage);
                // Validation failure is reported as false after logging, and the cache keys stay
                // in place because the removal lines were not reached.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Delete Brand
        /// </summary>
        /// <param name="brandId"></param>
        /// <returns></returns>
        public bool DeleteBrand(int brandId)
        {
            try
            {
                var branddata = GetBy(cp => cp.BrandID == brandId);
                if (branddata != null)
                {
                    // This looks the brand up again by the ID that was just found, so it is
                    // non-null whenever branddata is non-null, and the existing brand is
                    // soft-deleted. A missing brand returns true.
                    var chkBrandUsed = dataContext.Brands.Where(cp => cp.BrandID == branddata.BrandID).FirstOrDefault();
                    if (chkBrandUsed != null)
                    {
                        // Clears IsActive as well as setting IsDeleted, whereas
                        // UpdateIsDeletedBrand sets only IsDeleted.
                        branddata.IsDeleted = true;
                        branddata.IsActive = false;
                        Update(branddata);
                        cacheProvider.Remove("GetAllBrands");
                        cacheProvider.Remove("GetAllActiveBrands");
                    }
                    else
                    {
                        return false;
                    }

                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLogHandling = new ErrorLogHandling();
                objLogHandling.SaveError("", "System", "BrandRepository/DeleteBrand", ex.StackTrace.ToString(), ex.Message.ToString(), @"Error generating at Delete Brand");
                throw ex;
            }
        }

        /// <summary>
        /// Is Brand Exists Or Not
        /// </summary>
        /// <param name="brandId"></param>
        /// <param name="brandName"></param>
        /// <returns></returns>
        public bool IsBrandExists(int brandId, string brandName)
        {
            try
            {
                // The ID condition lets an edit keep its own name. IsBrandExists(7, "Acme") is
                // false when brand 7 is the only live brand named Acme, and true when brand 9 has
                // that name too. Soft-deleted brands never count, so a deleted brand's name can be
                // reused.
                return GetifAny(f => f.BrandID != brandId && f.BrandName == brandName && f.IsDeleted == false);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLogHandling = new ErrorLogHandling();
                objLogHandling.SaveError("", "System", "BrandRepository/IsBrandExists", ex.StackTrace.ToString(), ex.Message.ToString(), @"Error generating at Is Brand Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Update Is Deleted Brand
        /// </summary>
        /// <param name="brandId"></param>
        /// <returns></returns>
        public bool UpdateIsDeletedBrand(int brandId)
        {
            try
            {
                // Sets only IsDeleted and leaves IsActive as it was; returns false when no row has
                // the ID, where DeleteBrand returns true for a missing brand.
                var brand = dataContext.Brands.FirstOrDefault(l => l.BrandID == brandId);
                if (brand != null)
                {
                    brand.IsDeleted = true;
                    Update(brand);
                    cacheProvider.Remove("GetAllBrands");
                    cacheProvider.Remove("GetAllActiveBrands");
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLogHandling = new ErrorLogHandling();
                objLogHandling.SaveError("", "System", "BrandRepository/UpdateIsDeletedBrand", ex.StackTrace.ToString(), ex.Message.ToString(), @"Error generating at Update Is Deleted Brand");
                throw ex;
            }
        }

        /// <summary>
        /// categoryID is a QuoteCategory ID: the category's EquipmentTypesIDs value, not the ID
        /// itself, is what reaches the stored procedure.
        /// </summary>
        public IList<BrandModel> GetAllActiveBrandsByEquipmentTypeID(int categoryID)
        {
            try
            {
                List<BrandModel> objBrandModelList = new List<BrandModel>();
                // The category is looked up before the cache check, so every call queries
                // QuoteCategories even when the brand list is already cached.
                var objQuoteCategory = dataContext.QuoteCategories.Where(c => c.QuoteCategoryID == categoryID).FirstOrDefault();

                string strKey = "";
                strKey = "GetAllActiveBrandsByEquipmentTypeID";
                // Each category is cached under its own key, "GetAllActiveBrandsByEquipmentTypeID_5"
                // for category 5; DisableCacheByKey is still matched against the name alone.
                string cacheKey = strKey + "_" + categoryID;

                bool IsDisableCache = CommanMethods.IsDisableCache();
                string cashDisableKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                if (cacheProvider.IsSet(cacheKey))
                {
                    objBrandModelList = (List<BrandModel>)cacheProvider.Get(cacheKey);
                }
                else
                {

                    // Nothing in this class removes these keys when a brand is added, updated or
                    // deleted.
                    var equipmentBrands = dataContext.EquipmentBrandWithOtherDatas.SqlQuery(@"dbo.GetAllActiveBrandsByEquipmentTypeID @p0", objQuoteCategory.EquipmentTypesIDs);


                    // Select and OrderBy run in memory over the rows the stored procedure returns;
                    // ExternalReference is not copied, so it keeps its default value in these
                    // models.
                    objBrandModelList = equipmentBrands.Select(brand => new BrandModel
                    {
                        BrandID = brand.BrandID,
                        BrandName = brand.BrandName,
                        BrandDescription = brand.BrandDescription,
                        CreatedAt = brand.CreatedAt,
                        CreatedUser = brand.CreatedUser,
                        UpdatedAt = brand.UpdatedAt,
                        UpdatedUser = brand.UpdatedUser,
                        IsActive = brand.IsActive,

                    }).OrderBy(b => b.BrandName).ToList();

                    //Save List of data
                    if (IsDisableCache == false && cashDisableKey.ToLower().Contains(strKey.ToLower()) == false)
                        cacheProvider.Set(cacheKey, objBrandModelList, 1440);

                }
                return objBrandModelList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLogHandling = new ErrorLogHandling();
                objLogHandling.SaveError("", "System", "BrandRepository/GetAllActiveBrandsByEquipmentTypeID", ex.StackTrace.ToString(), ex.Message.ToString(), @"Error generating at Get All Active Brands By Equipment Type ID.");
                throw ex;
            }
        }
        /// <summary>
        /// Returns true when any brand has this reference, whether deleted or not, so a reference
        /// held by a soft-deleted brand still counts as taken.
        /// </summary>
        public bool IsExternalReferenceExists(string externalReference)
        {
            try
            {
                // The matching rows are loaded in full and then counted, so the result depends
                // only on whether the list is empty.
                List<Brand> dataBrand = dataContext.Brands.Where(u => u.ExternalReference == externalReference).ToList();
                if (dataBrand.Count() > 0)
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
                ErrorLogHandling objLogHandling = new ErrorLogHandling();
                objLogHandling.SaveError("", "System", "BrandRepository/IsExternalReferenceExists", ex.StackTrace.ToString(), ex.Message.ToString(), @"Error generating at Is External Reference Exists Or Not");
                throw ex;
            }
        }
    }
}
