/*
 * Reads, creates, updates, soft-deletes and checks item group rows in the data context's
 * ItemGroups set, projecting rows into ItemGroupModel objects for callers. The two list methods
 * keep their results in cacheProvider under the fixed keys "GetAllItemGroup" and
 * "GetAllActiveItemGroup". Add, update and delete remove both keys, so the next list call queries
 * the database again. Writes copy model fields onto ItemGroup entities and persist them through
 * the inherited AddNew and Update. Most catch blocks log through ErrorLogHandling and rethrow;
 * UpdateItemGroup instead returns false on validation failures, and the general catches in add and
 * update rethrow without logging.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// dataContext, AddNew, Update, GetBy and GetifAny are called unqualified here and come from
    /// the BaseRepository base closed over ItemGroup and CalvoVioDBContext.
    /// </summary>
    public class ItemGroupRepository : BaseRepository<ItemGroup, CalvoVioDBContext>, IItemGroupRepository
    {     
        /// <summary>
        /// Holds the list caches for this repository; the cache keys written below must match the
        /// literal keys removed in the write methods, or stale lists survive a change.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();

        /// <summary>
        /// Get Item Group Object by Its ID
        /// </summary>
        /// <param name="itemGroupId">Item Group Id</param>
        /// <returns>If Found Item Group Object else null</returns>
        public ItemGroupModel GetItemGroupByItemGroupID(int itemGroupId)
        {
            // Stays null when no row has the ID, because FirstOrDefault yields null for an empty
            // result.
            ItemGroupModel itemGroupModel = null;
            try
            {
                // No IsDeleted filter is applied, so soft-deleted groups are still returned here,
                // and ItemGroupKindName is left unset, unlike in the list methods.
                itemGroupModel = dataContext.ItemGroups.Where(itemgroup => itemgroup.ItemGroupID == itemGroupId).Select(itemgroup => new ItemGroupModel
                {
                    ItemGroupID = itemgroup.ItemGroupID,
                    ItemGroupName = itemgroup.ItemGroupName,
                    ItemGroupKindID = itemgroup.ItemGroupKindID,
                    Description = itemgroup.Description,
                    IsActive = itemgroup.IsActive,
                    CreatedUser = itemgroup.CreatedUser,
                    UpdatedUser = itemgroup.UpdatedUser,
                    CreatedAt = itemgroup.CreatedAt,
                    UpdatedAt = itemgroup.UpdatedAt,
                    GroupItems = itemgroup.GroupItems,
                    ExternalReference = itemgroup.ExternalReference
                }).FirstOrDefault();
            }
            catch(Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ItemGroupRepository/GetItemGroupByItemGroupID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Item Group By Item Group ID");
                // Logging happens first, so every failed lookup leaves an error record before the
                // caller sees the exception.
                throw ex;
            }
            return itemGroupModel;
        }

        /// <summary>
        /// Get All Item Group
        /// </summary>
        public IList<ItemGroupModel> GetAllItemGroup()
        {
            List<ItemGroupModel> itemGroups = new List<ItemGroupModel>();
            try
            {
                string cacheKey = string.Empty;
                cacheKey = "GetAllItemGroup";

                //Disable Cache 

                bool isDisableCache = CommanMethods.IsDisableCache();
                // This setting must be present, because it is lowercased further down and a
                // missing value would throw into the catch block.
                string DisableCacheByKey = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                //get from cache and return it if it's available
                if (cacheProvider.IsSet(cacheKey)) //Cache is already available so return it
                {
                    itemGroups = (List<ItemGroupModel>)cacheProvider.Get(cacheKey);
                    return itemGroups;
                }
                else
                {

                    // Non-deleted groups of any active state, sorted by name; the kind name comes
                    // from a correlated lookup whose int? cast lets the key be compared with the
                    // group's ItemGroupKindID, and a group with no matching kind gets a null name.
                    itemGroups = dataContext.ItemGroups.Where(itemgroup => itemgroup.IsDeleted == false).Select(itemgroup => new ItemGroupModel
                    {
                        ItemGroupID = itemgroup.ItemGroupID,
                        ItemGroupKindID = itemgroup.ItemGroupKindID,
                        ItemGroupKindName = dataContext.ItemGroupKinds.Where(it => (int?)it.ItemGroupKindID == itemgroup.ItemGroupKindID).Select(it => it.ItemGroupKindName).FirstOrDefault(),
                        ItemGroupName = itemgroup.ItemGroupName,
                        Description = itemgroup.Description,
                        IsActive = itemgroup.IsActive,
                        CreatedUser = itemgroup.CreatedUser,
                        UpdatedUser = itemgroup.UpdatedUser,
                        CreatedAt = itemgroup.CreatedAt,
                        UpdatedAt = itemgroup.UpdatedAt,
                        ExternalReference = itemgroup.ExternalReference,
                        GroupItems = itemgroup.GroupItems
                    }).OrderBy(ig => ig.ItemGroupName).ToList();

                    //store result in cahce
                    if (!isDisableCache && !(DisableCacheByKey.ToLower().Contains(cacheKey.ToLower())))
                    {
                        // 1440 is handed to CacheProvider.Set as its third argument along with the
                        // list.
                        cacheProvider.Set(cacheKey, itemGroups, 1440);
                    }

                    return itemGroups;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ItemGroupRepository/GetAllItemGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Item Group");
                // Any failure, including a missing DisableCacheByKey setting, is logged under this
                // method's name before being rethrown.
                throw ex;
            }
        }

        /// <summary>
        /// Get All Active Item Group
        /// </summary>
        /// <returns>All active Item Groups</returns>
        public IList<ItemGroupModel> GetAllActiveItemGroup()
        {
            List<ItemGroupModel> itemGroups = new List<ItemGroupModel>();
            try
            {

                //Cache With Each Method Name
                string cacheKey = string.Empty;
                // Distinct from the full-list key, so the active list is cached and invalidated
                // separately.
                cacheKey = "GetAllActiveItemGroup";

                //Disable Cache 

                bool isDisableCache = CommanMethods.IsDisableCache();
                string DisableCacheByKey = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                //get from cache and return it if it's available
                if (cacheProvider.IsSet(cacheKey)) //Cache is already available so return it
                {
                    itemGroups = (List<ItemGroupModel>)cacheProvider.Get(cacheKey);
                    return itemGroups;
                }
                else //cache is not available so make DB call to fetch the data
                {
                    // Same projection and name ordering as GetAllItemGroup, but limited to groups
                    // that are both active and not deleted.
                    itemGroups = dataContext.ItemGroups.Where(itemgroup => itemgroup.IsActive == true && itemgroup.IsDeleted == false).Select(itemgroup => new ItemGroupModel
                    {
                        ItemGroupID = itemgroup.ItemGroupID,
                        ItemGroupKindID = itemgroup.ItemGroupKindID,
                        ItemGroupKindName = dataContext.ItemGroupKinds.Where(it => (int?)it.ItemGroupKindID == itemgroup.ItemGroupKindID).Select(it => it.ItemGroupKindName).FirstOrDefault(),
                        ItemGroupName = itemgroup.ItemGroupName,
                        Description = itemgroup.Description,
                        IsActive = itemgroup.IsActive,
                        CreatedUser = itemgroup.CreatedUser,
                        UpdatedUser = itemgroup.UpdatedUser,
                        CreatedAt = itemgroup.CreatedAt,
                        UpdatedAt = itemgroup.UpdatedAt,
                        ExternalReference = itemgroup.ExternalReference,
                        GroupItems = itemgroup.GroupItems
                    }).OrderBy(ig => ig.ItemGroupName).ToList();

                    //store result in cahce
                    if (!isDisableCache && !(DisableCacheByKey.ToLower().Contains(cacheKey.ToLower())))
                    {
                        // Stored only when neither the global switch nor the per-key setting
                        // disables it; otherwise every call queries the database.
                        cacheProvider.Set(cacheKey, itemGroups, 1440);
                    }

                    return itemGroups;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ItemGroupRepository/GetAllActiveItemGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Active Item Group");
                throw ex;
            }
        }

        /// <summary>
        /// Add New Item Group
        /// </summary>
        /// <param name="itemGroupModel">ItemGroup Object</param>
        /// <returns>If Item Group added successfully returns Item Group ID</returns>
        public int AddNewItemGroup(ItemGroupModel itemGroupModel)
        {
            try
            {
                // Built from scratch, so fields not assigned below, such as UpdatedAt, keep their
                // default values.
                ItemGroup itemGroup = new ItemGroup();
                itemGroup.ItemGroupID = itemGroupModel.ItemGroupID;
                itemGroup.ItemGroupName = itemGroupModel.ItemGroupName;
                itemGroup.ItemGroupKindID = itemGroupModel.ItemGroupKindID;
                itemGroup.IsActive = itemGroupModel.IsActive;
                itemGroup.Description = itemGroupModel.Description;
                itemGroup.CreatedUser = itemGroupModel.CreatedUser;
                itemGroup.UpdatedUser = itemGroupModel.UpdatedUser;
                // The creation time comes from the server clock, not from the model.
                itemGroup.CreatedAt = DateTime.Now;
                itemGroup.IsDeleted = false;
                // A null GroupItems on the model is stored as false rather than null.
                if (itemGroupModel.GroupItems.HasValue)
                {
                    itemGroup.GroupItems = itemGroupModel.GroupItems;
                }
                else
                {
                    itemGroup.GroupItems = false;
                }
                itemGroup.ExternalReference = itemGroupModel.ExternalReference;
                // The caches are cleared only after AddNew returns, so a failed insert leaves both
                // cached lists in place.
                AddNew(itemGroup);

                cacheProvider.Remove("GetAllItemGroup");
                cacheProvider.Remove("GetAllActiveItemGroup");

                // Returns whatever ItemGroupID the entity holds after AddNew has run.
                return itemGroup.ItemGroupID;
            }
            // to store all validations error
            catch (DbEntityValidationException dbEx)
            {
                string errorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // Each entity's header replaces the text built so far, so with several failing
                    // entities the logged message holds only the last entity and its property
                    // errors.
                    errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessage = errorMessage + Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ItemGroupRepository/AddNewItemGroup", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Errors other than validation errors reach the caller without a log record.
                throw ex;
            }
        }

        /// <summary>
        /// Update Item Group Object by Item Group ID
        /// </summary>
        /// <param name="itemGroupModel">ItemGroup Object</param>
        /// <returns>TRUE if Item Group updated successfully, FALSE on validation errors</returns>
        public bool UpdateItemGroup(ItemGroupModel itemGroupModel)
        {
            try
            {
                // A missing ID leaves itemGroup null, so the first assignment below throws and the
                // general catch rethrows it unlogged.
                ItemGroup itemGroup = dataContext.ItemGroups.FirstOrDefault(groupobj => groupobj.ItemGroupID == itemGroupModel.ItemGroupID);
                itemGroup.ItemGroupID = itemGroupModel.ItemGroupID;
                itemGroup.ItemGroupName = itemGroupModel.ItemGroupName;
                itemGroup.IsActive = itemGroupModel.IsActive;
                itemGroup.ItemGroupKindID = itemGroupModel.ItemGroupKindID;
                itemGroup.Description = itemGroupModel.Description;
                itemGroup.CreatedUser = itemGroupModel.CreatedUser;
                itemGroup.UpdatedUser = itemGroupModel.UpdatedUser;
                // CreatedAt is taken from the model, so callers must send the original creation
                // time or it is overwritten; UpdatedAt is always set to the current time.
                itemGroup.CreatedAt = itemGroupModel.CreatedAt;
                itemGroup.GroupItems = itemGroupModel.GroupItems;
                itemGroup.ExternalReference = itemGroupModel.ExternalReference;
                itemGroup.UpdatedAt = DateTime.Now;
                // Updating a soft-deleted group clears its deleted flag and restores it to the
                // lists.
                itemGroup.IsDeleted = false;

                // Both keys are removed before Update runs, so they are cleared even if saving
                // fails.
                cacheProvider.Remove("GetAllItemGroup");
                cacheProvider.Remove("GetAllActiveItemGroup");

                Update(itemGroup);
                return true;
            }
            // to store all validations error
            catch (DbEntityValidationException dbEx)
            {
                string errorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessage = errorMessage + Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ItemGroupRepository/UpdateItemGroup", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessage);
                // Validation failures are logged and reported as false instead of being thrown.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Remove Item Group object by Item Group ID
        /// </summary>
        /// <param name="itemGroupId">Item Group Id</param>
        /// <returns>TRUE when done</returns>
        public bool DeleteItemGroup(int itemGroupId)
        {
            try
            {
                // GetBy returns the group regardless of its deleted flag, so deleting an
                // already-deleted group repeats the same update.
                ItemGroup itemGroup = GetBy(wf => wf.ItemGroupID == itemGroupId);
                if (itemGroup != null)
                {
                    // Soft delete: the row stays in the table, flagged deleted and inactive, which
                    // removes it from both list methods.
                    itemGroup.IsDeleted = true;
                    itemGroup.IsActive = false;
                    Update(itemGroup);

                    // The caches are cleared only when a row was changed.
                    cacheProvider.Remove("GetAllItemGroup");
                    cacheProvider.Remove("GetAllActiveItemGroup");
                }
                // Returns true whether or not a group with this ID existed.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ItemGroupRepository/DeleteItemGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Item Group");
                throw ex;
            }
        }

        /// <summary>
        /// Is Item Group Exists or not based on Id and Name.
        /// If Id is 0 then check for other entried, else exclude current row to check for other entrie
        /// </summary>
        /// <param name="itemGroupId">Item Group ID</param>
        /// <param name="itemGroupName">Item Group Name</param>
        /// <returns>returns TRUE or FALSE</returns>
        public bool IsItemGroupExists(int itemGroupId, string itemGroupName)
        {
            try
            {
                //datacontext has itemgroup table and some others
                // search in itemgroup only
                return GetifAny(g => (g.ItemGroupID != itemGroupId && g.ItemGroupName == itemGroupName));
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ItemGroupRepository/IsItemGroupExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Item Group Exists Or Not");
                throw ex;
            }

        }

        /// <summary>
        /// Is External reference already exits in Item Group table or not
        /// </summary>
        /// <param name="externalReference">External Reference of Item Group</param>
        /// <returns>returns TRUE or FALSE</returns>
        public bool IsExternalReferenceExists(string externalReference)
        {
            try
            {
                // Matching rows, including deleted ones, are loaded in full and then counted, so
                // any single match gives true.
                List<ItemGroup> items = dataContext.ItemGroups.Where(u => u.ExternalReference == externalReference).ToList();
                if (items.Count() > 0)
                {
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ItemGroupRepository/IsExternalReferenceExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is External Reference Exists Or Not");
                // Rethrown after logging, so callers never get false for a failed query.
                throw ex;
            }
        }
    }
}
