/*
 * Reads and writes package records through the inherited data context and base repository helpers,
 * copying each Package entity to or from a PackageModel field by field. The two list reads share
 * one cacheProvider: each checks its own fixed key first, queries the database on a miss, and
 * stores the sorted result unless caching is switched off globally or for that key. Add, update
 * and soft delete each remove both list keys after saving, so the next list read goes back to the
 * database. Single reads, list reads, delete and the name check log failures through
 * ErrorLogHandling and rethrow them. Add and update log only entity validation failures, returning
 * 0 or false, and rethrow other exceptions without logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Repository.Interface;
using System.Data.Entity.Validation;
using System.Configuration;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for Package over CalvoVioDBContext; the base type supplies dataContext and the
    /// AddNew, Update, GetBy and GetifAny calls used below.
    /// </summary>
    public class PackageRepository : BaseRepository<Package, CalvoVioDBContext>, IPackageRepository
    {
        /// <summary>
        /// Cache shared by all methods of this instance; the writes below remove the same two keys
        /// the list reads store under, which keeps cached lists from outliving a change made
        /// through this repository.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();

        /// <summary>
        /// Get packages by packageID
        /// </summary>
        /// <param name="packageID">packageID</param>
        /// <returns>package model</returns>
        public PackageModel GetPackagesByPackageID(int packageID)
        {
            PackageModel packageModel = null;
            try
            {
                // Filters on the ID alone, so inactive and soft-deleted packages are returned too;
                // FirstOrDefault gives null when no row matches, and VATRateName is left unset
                // here, unlike in the list reads.
                packageModel = dataContext.Packages.Where(package => package.PackageID == packageID).Select(package => new PackageModel
                {
                    IsActive = package.IsActive,
                    PackageCode = package.PackageCode,
                    PackageDescription = package.PackageDescription,
                    PackageID = package.PackageID,
                    PackageName = package.PackageName,
                    PackagePrice = package.PackagePrice,
                    PackagePriceExternal = package.PackagePriceExternal,
                    VATRateID = package.VATRateID,
                    CreatedUser = package.CreatedUser,
                    UpdatedUser = package.UpdatedUser,
                    CreatedAt = package.CreatedAt,
                    UpdatedAt = package.UpdatedAt,
                    Comments = package.Comments

                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "PackageRepository/GetPackagesByPackageID", ex.StackTrace.ToString(),
                                              ex.Message.ToString(), "Error generating at Get Sales Category By Package ID");
                throw ex;
            }

            // Null when no package has the requested ID.
            return packageModel;
        }

        /// <summary>
        /// Get all package list
        /// </summary>
        /// <returns>IList<PackageModel> </returns>
        public IList<PackageModel> GetAllPackages()
        {
            List<PackageModel> packageList = new List<PackageModel>();
            try
            {
                string cacheKey = "";
                // This key must match the literal removed in AddPackage, UpdatePackage and
                // DeletePackage, or writes would leave a stale list in the cache.
                cacheKey = "GetAllPackages";

                // Disable cache option
                bool isDisableCache = CommanMethods.IsDisableCache();
                // Compared by case-insensitive substring below: a setting of
                // "GetAllPackages,Other" lowercases to text containing "getallpackages", so this
                // list is not cached while GetAllActivePackages still is.
                string strDisableCache = ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                // The cache is consulted before either disable setting is applied, so an entry
                // stored earlier is still served after caching is turned off, until a write
                // removes it.
                if (cacheProvider.IsSet(cacheKey))
                {
                    // The cast holds because the only value this class stores under this key is a
                    // List<PackageModel>.
                    packageList = (List<PackageModel>)cacheProvider.Get(cacheKey);
                    return packageList;
                }

                // Keeps inactive packages but drops soft-deleted ones; VATRateName comes from a
                // correlated lookup on VATRates and is null when no rate has the package's
                // VATRateID; rows are sorted by name before the list is returned or cached.
                packageList = dataContext.Packages.Where(package => package.IsDeleted == false).Select(package => new PackageModel
                {
                    IsActive = package.IsActive,
                    PackageCode = package.PackageCode,
                    PackageDescription = package.PackageDescription,
                    PackageID = package.PackageID,
                    PackageName = package.PackageName,
                    PackagePrice = package.PackagePrice,
                    PackagePriceExternal = package.PackagePriceExternal,
                    VATRateID = package.VATRateID,
                    VATRateName = dataContext.VATRates.Where(vr => vr.VATRateID == package.VATRateID).Select(v => v.VATRateName).FirstOrDefault(),
                    CreatedUser = package.CreatedUser,
                    UpdatedUser = package.UpdatedUser,
                    CreatedAt = package.CreatedAt,
                    UpdatedAt = package.UpdatedAt,
                    Comments = package.Comments

                }).OrderBy(p => p.PackageName).ToList();

                // Disable cache option
                if (!isDisableCache && !strDisableCache.ToLower().Contains(cacheKey.ToLower()))
                { 
                // Stored only when caching is neither disabled globally nor listed for this key in
                // DisableCacheByKey.
                cacheProvider.Set(cacheKey, packageList, 1440);
            }
                                
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "PackageRepository/GetAllPackages", ex.StackTrace.ToString(),
                                              ex.Message.ToString(), "Error generating at Get All Packages");
                throw ex;
            }

            // Reached only on a cache miss; a cache hit returns earlier.
            return packageList;
        }

        /// <summary>
        /// Get all active package list
        /// </summary>
        /// <returns>IList<PackageModel> </returns>
        public IList<PackageModel> GetAllActivePackages()
        {


            // Same cache-then-query pattern as GetAllPackages, under a separate key so the two
            // lists are cached and removed independently.
            List<PackageModel> packageList = new List<PackageModel>();
            try
            {
                string cacheKey = "";
                // Must match the literal removed by the write methods.
                cacheKey = "GetAllActivePackages";

                // Disable cache option
                bool isDisableCache = CommanMethods.IsDisableCache();
                string strDisableCache = ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                // As in GetAllPackages, a stored entry wins over the disable settings.
                if (cacheProvider.IsSet(cacheKey))
                {
                    packageList = (List<PackageModel>)cacheProvider.Get(cacheKey);
                    return packageList;
                }


                // Requires both IsActive and not IsDeleted, so this list is a subset of
                // GetAllPackages, with the same VAT name lookup and name ordering.
                packageList = dataContext.Packages.Where(package => package.IsActive == true && package.IsDeleted == false).Select(package => new PackageModel
            {
                IsActive = package.IsActive,
                PackageCode = package.PackageCode,
                PackageDescription = package.PackageDescription,
                PackageID = package.PackageID,
                PackageName = package.PackageName,
                PackagePrice = package.PackagePrice,
                PackagePriceExternal = package.PackagePriceExternal,
                VATRateID = package.VATRateID,
                VATRateName = dataContext.VATRates.Where(vr => vr.VATRateID == package.VATRateID).Select(v => v.VATRateName).FirstOrDefault(),
                CreatedUser = package.CreatedUser,
                UpdatedUser = package.UpdatedUser,
                CreatedAt = package.CreatedAt,
                UpdatedAt = package.UpdatedAt,
                Comments = package.Comments

            }).OrderBy(p => p.PackageName).ToList();
                // Disable cache option
                if (!isDisableCache && !strDisableCache.ToLower().Contains(cacheKey.ToLower()))
                     { 
            // Stored only when neither the global switch nor the key list disables caching.
            cacheProvider.Set(cacheKey, packageList, 1440);
                     }

            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "PackageRepository/GetAllActivePackages", ex.StackTrace.ToString(),
                                              ex.Message.ToString(), "Error generating at Get All Active Packages");
                throw ex;
            }

            return packageList;
        }

        /// <summary>
        /// Add package details
        /// </summary>
        /// <param name="packageModel">package model</param>
        /// <returns>package id</returns>
        public int AddPackage(PackageModel packageModel)
        {
            try
            {
                 // CreatedAt is stamped with local server time and IsDeleted is forced false;
                 // every other field, including UpdatedAt, is taken from the model as given.
                 Package package =new Package();
                package.IsActive = packageModel.IsActive;
                package.PackageCode = packageModel.PackageCode;
                package.PackageDescription = packageModel.PackageDescription;
                package.PackageID = packageModel.PackageID;
                package.PackageName = packageModel.PackageName;
                package.PackagePrice = packageModel.PackagePrice;
                package.PackagePriceExternal = packageModel.PackagePriceExternal;
                package.VATRateID = packageModel.VATRateID;
                package.CreatedUser = packageModel.CreatedUser;
                package.UpdatedUser = packageModel.UpdatedUser;
                package.CreatedAt = DateTime.Now;
                package.UpdatedAt = packageModel.UpdatedAt;
                package.Comments = packageModel.Comments;
                package.IsDeleted = false;

                // The new row is saved through the base helper; the ID returned below is read from
                // this same entity object after the call.
                AddNew(package);
               // Both list keys are cleared only after AddNew succeeds, so the next list read
               // requeries and includes the new package.
               cacheProvider.Remove("GetAllPackages");
               cacheProvider.Remove("GetAllActivePackages");
               // Callers receive the entity's PackageID as it stands after AddNew.
               return package.PackageID;
            }
            catch (DbEntityValidationException e)
            {
                string errorMesssage = string.Empty;
                // Each entity's header line replaces errorMesssage rather than appending, so with
                // two failing entities only the second entity's header and property lines reach
                // the log.
                foreach (var eve in e.EntityValidationErrors)
                {
                    errorMesssage = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        // One line per failing property, such as - Property: "PackageName", Error:
                        // "...".
                        errorMesssage += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "PackageRepository/AddPackage", e.StackTrace.ToString(),
                                              e.Message.ToString(), errorMesssage);
                // Validation failures are reported by a 0 result rather than an exception, so
                // callers must check for 0.
                return 0;
            }
            catch (Exception ex)
            {
                // Non-validation exceptions are rethrown here without being logged.
                throw ex;
            }
        }

        /// <summary>
        /// Update package details
        /// </summary>
        /// <param name="packageModel">package model</param>
        /// <returns>boolean</returns>
        public bool UpdatePackage(PackageModel packageModel)
        {
            try
            {
                // Loads the tracked entity and overwrites every field from the model, including
                // CreatedAt and CreatedUser, so the caller must send the original values;
                // UpdatedAt is stamped now, and IsDeleted is reset to false, which restores a
                // soft-deleted package.
                Package package = dataContext.Packages.FirstOrDefault(packageObj => packageObj.PackageID == packageModel.PackageID);
                package.IsActive = packageModel.IsActive;
                package.PackageCode = packageModel.PackageCode;
                package.PackageDescription = packageModel.PackageDescription;
                package.PackageID = packageModel.PackageID;
                package.PackageName = packageModel.PackageName;
                package.PackagePrice = packageModel.PackagePrice;
                package.PackagePriceExternal = packageModel.PackagePriceExternal;
                package.VATRateID = packageModel.VATRateID;
                package.CreatedUser = packageModel.CreatedUser;
                package.UpdatedUser = packageModel.UpdatedUser;
                package.CreatedAt = packageModel.CreatedAt;
                package.UpdatedAt = DateTime.Now;
                package.Comments = packageModel.Comments;
                package.IsDeleted = false;
                // Cache keys are removed only after Update returns; if it throws, the cached lists
                // are left as they were.
                Update(package);
                cacheProvider.Remove("GetAllPackages");
                cacheProvider.Remove("GetAllActivePackages");
                return true;
            }
            catch (DbEntityValidationException e)
            {
                // Same message building as in AddPackage: only the last failing entity's header
                // and property lines are kept.
                string errorMesssage = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    errorMesssage = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMesssage += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "PackageRepository/UpdateSalesCategory", e.StackTrace.ToString(),
                                              e.Message.ToString(), errorMesssage);
                // Validation failures are reported by false, not an exception.
                return false;
            }
            catch (Exception ex)
            {
                // Other exceptions are rethrown without logging.
                throw ex;
            }
        }

        /// <summary>
        /// Delete package(soft)
        /// </summary>
        /// <param name="packageID">packageID</param>
        /// <returns>boolean</returns>
        public bool DeletePackage(int packageID)
        {
            try
            {
                // The lookup does not filter on IsDeleted, so deleting an already deleted package
                // sets the same flags and saves again.
                Package package = GetBy(pk => pk.PackageID == packageID);
                // An unknown ID is not an error: nothing is changed and no cache key is removed.
                if (package != null)
                {
                    package.IsDeleted = true;
                    package.IsActive = false;
                    // Soft delete: the row stays in the table with IsDeleted true and IsActive
                    // false, so both list reads drop it, while GetPackagesByPackageID still finds
                    // it.
                    Update(package);
                    cacheProvider.Remove("GetAllPackages");
                    cacheProvider.Remove("GetAllActivePackages");
                }
                // True both when a package was marked deleted and when no package had the ID.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "PackageRepository/DeletePackage", ex.StackTrace.ToString(),
                                              ex.Message.ToString(), "Error generating at Delete Package  ");
                throw ex;
            }
        }

        /// <summary>
        /// Is a package with the given name held by another package id
        /// </summary>
        /// <param name="packageID">packageID to exclude</param>
        /// <param name="packageName">package name</param>
        /// <returns>boolean</returns>
        public bool IsPackagesExists(int packageID, string packageName)
        {
            try
            {
                // True when any row other than packageID has exactly this name, including
                // soft-deleted rows, since IsDeleted is not checked; for a new package, passing an
                // ID that no row has checks every row.
                return GetifAny(pk => pk.PackageID != packageID && pk.PackageName==packageName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "PackageRepository/IsPackagesExists", ex.StackTrace.ToString(),
                                              ex.Message.ToString(), "Error generating at Is Packages Exists Or Not");
                throw ex;
            }
        }
    }
}
