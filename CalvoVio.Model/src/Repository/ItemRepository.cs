/*
 * Reads and writes items through the database context inherited from BaseRepository, mapping
 * between the Item entity and the ItemModel DTO. GetAllItem serves a name-ordered list of
 * non-deleted items from a cache under the key "GetAllItem", and AddNewItem, UpdateItem and
 * DeleteItem each remove that key after writing so that the next read rebuilds it. Deletion is
 * soft: the row is flagged rather than removed. AddNewItemForWebservice validates a web-service
 * request, turns external references into foreign-key IDs, then adds or updates an item keyed by
 * its own external reference, and reports the outcome in a response object. Most other methods log
 * failures through ErrorLogHandling and rethrow.
 */
namespace CalvoVio.Model.Repository
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.ErrorHanddling;
    using CalvoVio.Model.DTO;
    using CalvoVio.Model.Repository.Interface;

    /// <summary>
    /// Entity Framework access through dataContext, and the AddNew, Update, GetBy and GetifAny
    /// helpers, come from BaseRepository; this class adds item-specific mapping, caching and
    /// request validation on top of them.
    /// </summary>
    public class ItemRepository : BaseRepository<Item, CalvoVioDBContext>, IItemRepository
    {
        /// <summary>
        /// GetAllItem reads and fills this cache. Each write method here calls Remove("GetAllItem")
        /// on this same instance after its save call returns.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();
        /// <summary>
        /// Get ItemModel Model By ItemModelID
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public ItemModel GetItemByItemID(int itemId)
        {
            ItemModel itemModel;
            try
            {
                // The query projects straight into ItemModel, so the lookup names (ItemTypeName,
                // ItemGroupName and the others) stay unset here, unlike in GetAllItem.
                // FirstOrDefault yields null when no row has this ID. There is no IsDeleted
                // filter, so a soft-deleted item is still returned, with IsDeleted true.
                itemModel = dataContext.Items.Where(itemData => itemData.ItemID == itemId).Select(itemData => new ItemModel
                {
                    ItemGroupID = itemData.ItemGroupID,
                    ItemName = itemData.ItemName,
                    ItemCode = itemData.ItemCode,
                    ItemTypeID = itemData.ItemTypeID,
                    ItemID = itemData.ItemID,
                    ItemPrice = itemData.ItemPrice,
                    UnitOfMeasureID = itemData.UnitOfMeasureID,
                    ItemPriceExternal = itemData.ItemPriceExternal,
                    VATRateID = itemData.VATRateID,
                    ItemDescription = itemData.ItemDescription,
                    IsActive = itemData.IsActive,
                    CreatedUser = itemData.CreatedUser,
                    UpdatedUser = itemData.UpdatedUser,
                    CreatedAt = itemData.CreatedAt,
                    UpdatedAt = itemData.UpdatedAt,
                    IsShortList = itemData.IsShortList,
                    Comments = itemData.Comments,
                    ExternalReference = itemData.ExternalReference,
                    IsIncludeRecurrentPriceCalculation = itemData.IsIncludeRecurrentPriceCalculation,
                    IsDeleted = itemData.IsDeleted

                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                // Logs the stack trace and message under the action name
                // "ItemRepository/GetItemByItemID", then rethrows so the caller still sees the
                // failure.
                var errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "ItemRepository/GetItemByItemID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Item By Item ID");
                throw ex;
            }


            return itemModel;
        }


        /// <summary>
        /// Returns every item whose IsDeleted is false, sorted by ItemName, with the names of its
        /// type, group, unit of measure and VAT rate filled in. A list already in the cache is
        /// returned as it is; otherwise the list is built from the database and stored, unless
        /// caching is switched off.
        /// </summary>
        public IList<ItemModel> GetAllItem()
        {
            List<ItemModel> itemModel = new List<ItemModel>();

            try
            {

                string cacheKey = "";
                cacheKey = "GetAllItem";


                // These two switches decide only whether a freshly built list is stored. The cache
                // lookup below runs either way, so a list already in the cache is still returned
                // while caching is switched off.
                bool isDisableCache = CommanMethods.IsDisableCache();
                string disableCacheByKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                if (cacheProvider.IsSet(cacheKey) == true)
                {
                    // The cached object is cast back to List<ItemModel>; any other type stored
                    // under "GetAllItem" would make this cast throw, and the catch below would log
                    // and rethrow it.
                    itemModel = (List<ItemModel>)cacheProvider.Get(cacheKey);
                }
                else
                {



                    // Each lookup name comes from a correlated subquery on its own table. A null
                    // foreign key gives a null name, and a key with no matching row also gives
                    // null through FirstOrDefault. The query does not run until ToList below.
                    var value = dataContext.Items.Where(itemData => itemData.IsDeleted == false).Select(itemData => new ItemModel
                    {
                        ItemGroupID = itemData.ItemGroupID,
                        ItemName = itemData.ItemName,
                        ItemID = itemData.ItemID,
                        ItemPrice = itemData.ItemPrice,
                        ItemCode = itemData.ItemCode,
                        ItemTypeID = itemData.ItemTypeID,
                        ItemTypeName = (itemData.ItemTypeID == null ? null : dataContext.ItemTypes.Where(it => it.ItemTypeID == itemData.ItemTypeID).Select(it => it.ItemTypeName).FirstOrDefault()),
                        UnitOfMeasureID = itemData.UnitOfMeasureID,
                        ItemPriceExternal = itemData.ItemPriceExternal,
                        VATRateID = itemData.VATRateID,
                        ItemDescription = itemData.ItemDescription,
                        IsActive = itemData.IsActive,
                        CreatedUser = itemData.CreatedUser,
                        UpdatedUser = itemData.UpdatedUser,
                        CreatedAt = itemData.CreatedAt,
                        UpdatedAt = itemData.UpdatedAt,
                        ItemGroupName = (itemData.ItemGroupID == null ? null : dataContext.ItemGroups.Where(ig => ig.ItemGroupID == itemData.ItemGroupID).Select(ig => ig.ItemGroupName).FirstOrDefault()),
                        UnitOfMeasureName = (itemData.UnitOfMeasureID == null ? null : dataContext.UnitOfMeasures.Where(u => u.UnitOfMeasureID == itemData.UnitOfMeasureID).Select(u => u.UnitOfMeasureName).FirstOrDefault()),
                        VATRateName = (itemData.VATRateID == null ? null : dataContext.VATRates.Where(v => v.VATRateID == itemData.VATRateID).Select(v => v.VATRateName).FirstOrDefault()),
                        IsShortList = itemData.IsShortList,
                        ExternalReference = itemData.ExternalReference,
                        Comments = itemData.Comments,
                        IsIncludeRecurrentPriceCalculation = itemData.IsIncludeRecurrentPriceCalculation,
                        IsDeleted=itemData.IsDeleted

                    });

                    // Sorting uses the projected ItemName. ToList runs the query once, so a
                    // materialized list is cached rather than a deferred query.
                    itemModel = value.OrderBy(i => i.ItemName).ToList();

                    // Cache for 1440 minutes, i.e. 1 day
                    if (isDisableCache == false && disableCacheByKey.ToLower().Contains(cacheKey.ToLower()) == false)
                    {
                        // The per-key switch is a case-insensitive substring test on the whole
                        // setting. With DisableCacheByKey set to "GetAllItem,GetAllVATRate", the
                        // lowered text "getallitem,getallvatrate" contains "getallitem", so the
                        // list is returned but not stored.
                        cacheProvider.Set(cacheKey, itemModel, 1440);
                    }
                }
            }
            catch (Exception ex)
            {
                var errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "ItemRepository/GetAllItem", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Item");
                throw ex;
            }
            return itemModel;
        }
        /// <summary>
        /// Save New ItemModel to Item Table
        /// </summary>
        /// <param name="itemModel"></param>
        /// <returns></returns>
        public int AddNewItem(ItemModel itemModel)
        {
            try
            {
                // Copies the model into a new entity. CreatedAt is always the current time and
                // IsDeleted is always false, whatever the model holds. UpdatedUser and UpdatedAt
                // are not set on a new row.
                var newItem = new Item
                {
                    ItemID = itemModel.ItemID,
                    ItemGroupID = itemModel.ItemGroupID,
                    ItemName = itemModel.ItemName,
                    ItemTypeID = itemModel.ItemTypeID,
                    ItemPrice = itemModel.ItemPrice,
                    ItemCode = itemModel.ItemCode,
                    ItemPriceExternal = itemModel.ItemPriceExternal,
                    UnitOfMeasureID = itemModel.UnitOfMeasureID,
                    VATRateID = itemModel.VATRateID,
                    IsActive = itemModel.IsActive,
                    ItemDescription = itemModel.ItemDescription,
                    CreatedUser = itemModel.CreatedUser,
                    CreatedAt = DateTime.Now,
                    IsShortList = itemModel.IsShortList,
                    Comments = itemModel.Comments,
                    ExternalReference = itemModel.ExternalReference,
                    IsIncludeRecurrentPriceCalculation = itemModel.IsIncludeRecurrentPriceCalculation,
                    IsDeleted = false
                };
                // AddNew is the base-class insert. The cache key is removed only after AddNew
                // returns, so an insert that throws leaves the cached list in place. The returned
                // ItemID is read back from the entity, not from the model.
                this.AddNew(newItem);
                this.cacheProvider.Remove("GetAllItem");
                return newItem.ItemID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // Builds readable text from the Entity Framework validation errors. Each entry has
                // a header naming the entity type and its state, followed by a line such as -
                // Property: "ItemName", Error: "..." for each failed property. The text is logged
                // and the exception is rethrown.
                string errorMessages = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "ItemRepository/AddNewItem", e.StackTrace.ToString(), e.Message.ToString(), errorMessages);
                throw e;
            }
            catch (Exception ex)
            {
                // Any other exception is rethrown without being logged here.
                throw ex;
            }
        }

        /// <summary>
        /// Update ItemModel from Item Table
        /// </summary>
        /// <param name="itemModel"></param>
        /// <returns></returns>
        public bool UpdateItem(ItemModel itemModel)
        {
            try
            {
                // Loads the entity by ID and overwrites each editable field from the model.
                // CreatedUser and CreatedAt are kept and UpdatedAt is set to now. IsDeleted is
                // forced to false, so updating a soft-deleted item brings it back into GetAllItem.
                var item = dataContext.Items.FirstOrDefault(itemobj => itemobj.ItemID == itemModel.ItemID);
                item.ItemID = itemModel.ItemID;
                item.ItemGroupID = itemModel.ItemGroupID;
                item.ItemTypeID = itemModel.ItemTypeID;
                item.ItemName = itemModel.ItemName;
                item.ItemCode = itemModel.ItemCode;
                item.ItemPrice = itemModel.ItemPrice;
                item.ItemPriceExternal = itemModel.ItemPriceExternal;
                item.UnitOfMeasureID = itemModel.UnitOfMeasureID;
                item.VATRateID = itemModel.VATRateID;
                item.IsActive = itemModel.IsActive;
                item.ItemDescription = itemModel.ItemDescription;
                item.UpdatedUser = itemModel.UpdatedUser;
                item.UpdatedAt = DateTime.Now;
                item.IsShortList = itemModel.IsShortList;
                item.Comments = itemModel.Comments;
                item.ExternalReference = itemModel.ExternalReference;
                item.IsIncludeRecurrentPriceCalculation = itemModel.IsIncludeRecurrentPriceCalculation;
                item.IsDeleted = false;
                // Update is the base-class save. The cache entry is cleared afterwards so that
                // GetAllItem rebuilds with the new values.
                Update(item);
                this.cacheProvider.Remove("GetAllItem");
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // Unlike AddNewItem, this method reports a validation failure as a false return
                // after logging it, rather than rethrowing. AddNewItemForWebservice relies on that
                // false to build its own validation response.
                string errorMessages = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "ItemRepository/UpdateItem", e.StackTrace.ToString(), e.Message.ToString(), errorMessages);
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception propagates without being logged here.
                throw ex;
            }
        }

        /// <summary>
        /// Delete ItemModel from Item Table
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public bool DeleteItem(int itemId)
        {
            try
            {
                // Soft delete: the row stays, with IsActive false and IsDeleted true, so
                // GetAllItem drops it while GetItemByItemID still finds it. An ID with no row
                // changes nothing and still returns true. The cache is cleared only when a row was
                // updated.
                var item = GetBy(wf => wf.ItemID == itemId);
                if (item != null)
                {
                    item.IsActive = false;
                    item.IsDeleted = true;
                    Update(item);
                    this.cacheProvider.Remove("GetAllItem");
                }
                return true;
            }
            catch (Exception ex)
            {
                var errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "ItemRepository/DeleteItem", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Item");
                throw ex;
            }
        }

        public bool IsItemExists(int itemId, string itemName, string ItemCode)
        {
            try
            {
                // The predicate given to GetifAny matches rows with a different ItemID whose name
                // and code both equal the arguments. For itemId 5, name "Bolt" and code "B1": row
                // 5 is excluded by the ID test, a row 9 holding Bolt/B1 matches, and a row 9
                // holding Bolt/B2 does not. The predicate has no IsDeleted test, so soft-deleted
                // rows can match.
                return GetifAny(g => g.ItemID != itemId && g.ItemName == itemName && g.ItemCode == ItemCode);
            }
            catch (Exception ex)
            {
                var errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "ItemRepository/IsItemExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Item Exists Or Not");
                throw ex;
            }
        }

        public ResponseItemWebserviceModel AddNewItemForWebservice(RequestItemModel requestItemModel, int UserId)
        {
            // Every outcome is written into this response. ErrorType is "Custom" for rejected
            // input, "System" for an exception raised in the try block, and "" for success.
            // EmailAddress is echoed from the request in every case.
            ResponseItemWebserviceModel response = new ResponseItemWebserviceModel();
            IVATRateRepository _vatRateRepository;
            IItemGroupRepository _itemGroupRepository;
            IItemTypeRepository _itemTypeRepository;
            IUnitOfMeasureRepository _unitOfMeasureRepository;
            ErrorLogHandling errLog = new ErrorLogHandling();
            try
            {
                _vatRateRepository = new VATRateRepository();
                _itemGroupRepository = new ItemGroupRepository();
                _itemTypeRepository = new ItemTypeRepository();
                _unitOfMeasureRepository = new UnitOfMeasureRepository();
                ItemModel itemModel = new ItemModel();
                // The four external references are resolved in turn. A blank value leaves that
                // foreign key null. A value the owning repository does not recognise ends the call
                // with a Custom response before anything is written. A recognised value becomes an
                // ID through a direct query on dataContext that takes the first match.
                if (!string.IsNullOrWhiteSpace(requestItemModel.VATRateExternalReference))
                {
                    bool IsVATRateExternalReferenceExists = _vatRateRepository.IsExternalReferenceExists(requestItemModel.VATRateExternalReference);
                    if (IsVATRateExternalReferenceExists)
                    {
                        itemModel.VATRateID = dataContext.VATRates.Where(vr => vr.ExternalReference == requestItemModel.VATRateExternalReference).Select(vr => vr.VATRateID).FirstOrDefault();
                    }
                    else
                    {
                        response.EmailAddress = requestItemModel.EmailAddress;
                        response.CustomMessage = "This VATRateExternalReference is not available in the database.";
                        response.SystemMessage = "";
                        response.ActionName = "ItemRepository/AddNewItemForWebservice";
                        response.ErrorType = "Custom";
                        return response;
                    }
                }
                else
                    itemModel.VATRateID = null;

                if (!string.IsNullOrWhiteSpace(requestItemModel.ItemGroupExternalReference))
                {
                    bool IsItemGroupExternalReferenceExists = _itemGroupRepository.IsExternalReferenceExists(requestItemModel.ItemGroupExternalReference);
                    if (IsItemGroupExternalReferenceExists)
                    {
                        itemModel.ItemGroupID = dataContext.ItemGroups.Where(vr => vr.ExternalReference == requestItemModel.ItemGroupExternalReference).Select(vr => vr.ItemGroupID).FirstOrDefault();
                    }
                    else
                    {
                        response.EmailAddress = requestItemModel.EmailAddress;
                        response.CustomMessage = "This ItemGroupExternalReference is not available in the database.";
                        response.SystemMessage = "";
                        response.ActionName = "ItemRepository/AddNewItemForWebservice";
                        response.ErrorType = "Custom";
                        return response;
                    }
                }
                else
                    itemModel.ItemGroupID = null;

                if (!string.IsNullOrWhiteSpace(requestItemModel.ItemTypeExternalReference))
                {
                    bool IsItemTypeExternalReferenceExists = _itemTypeRepository.IsExternalReferenceExists(requestItemModel.ItemTypeExternalReference);
                    if (IsItemTypeExternalReferenceExists)
                    {
                        itemModel.ItemTypeID = dataContext.ItemTypes.Where(vr => vr.ExternalReference == requestItemModel.ItemTypeExternalReference).Select(vr => vr.ItemTypeID).FirstOrDefault();
                    }
                    else
                    {
                        response.EmailAddress = requestItemModel.EmailAddress;
                        response.CustomMessage = "This ItemTypeExternalReference is not available in the database.";
                        response.SystemMessage = "";
                        response.ActionName = "ItemRepository/AddNewItemForWebservice";
                        response.ErrorType = "Custom";
                        return response;
                    }
                }
                else
                    itemModel.ItemTypeID = null;

                if (!string.IsNullOrWhiteSpace(requestItemModel.UnitOfMeasureExternalReference))
                {
                    bool IsItemUnitOfMeasureReferenceExists = _unitOfMeasureRepository.IsExternalReferenceExists(requestItemModel.UnitOfMeasureExternalReference);
                    if (IsItemUnitOfMeasureReferenceExists)
                    {
                        itemModel.UnitOfMeasureID = dataContext.UnitOfMeasures.Where(vr => vr.ExternalReference == requestItemModel.UnitOfMeasureExternalReference).Select(vr => vr.UnitOfMeasureID).FirstOrDefault();
                    }
                    else
                    {
                        response.EmailAddress = requestItemModel.EmailAddress;
                        response.CustomMessage = "This UnitOfMeasureExternalReference is not available in the database.";
                        response.SystemMessage = "";
                        response.ActionName = "ItemRepository/AddNewItemForWebservice";
                        response.ErrorType = "Custom";
                        return response;
                    }
                }
                else
                    itemModel.UnitOfMeasureID = null;

                // Name and description must not be blank. These checks come after the reference
                // lookups, so an unknown reference is reported ahead of a missing name.
                if (!string.IsNullOrWhiteSpace(requestItemModel.ItemName))
                    itemModel.ItemName = requestItemModel.ItemName;
                else
                {
                    response.EmailAddress = requestItemModel.EmailAddress;
                    response.CustomMessage = "Please enter the item name.";
                    response.SystemMessage = "";
                    response.ActionName = "ItemRepository/AddNewItemForWebservice";
                    response.ErrorType = "Custom";
                    return response;
                }

                if (!string.IsNullOrWhiteSpace(requestItemModel.ItemDescription))
                    itemModel.ItemDescription = requestItemModel.ItemDescription;
                else
                {
                    response.EmailAddress = requestItemModel.EmailAddress;
                    response.CustomMessage = "Please enter the item description.";
                    response.SystemMessage = "";
                    response.ActionName = "ItemRepository/AddNewItemForWebservice";
                    response.ErrorType = "Custom";
                    return response;
                }

                // Only a price of exactly 0 is rejected; negative prices pass. ItemPriceExternal
                // and Comments are copied below without checks.
                if (requestItemModel.ItemPrice != 0)
                    itemModel.ItemPrice = requestItemModel.ItemPrice;
                else
                {
                    response.EmailAddress = requestItemModel.EmailAddress;
                    response.CustomMessage = "Please enter the item price.";
                    response.SystemMessage = "";
                    response.ActionName = "ItemRepository/AddNewItemForWebservice";
                    response.ErrorType = "Custom";
                    return response;
                }

                itemModel.ItemPriceExternal = requestItemModel.ItemPriceExternal;
                itemModel.Comments = requestItemModel.Comments;

                // Each nullable flag becomes true only when the request holds true; null and false
                // both give false.
                if (requestItemModel.IsActive.GetValueOrDefault() && requestItemModel.IsActive.HasValue)
                    itemModel.IsActive = true;
                else
                    itemModel.IsActive = false;

                if (requestItemModel.IsShortList.GetValueOrDefault() && requestItemModel.IsShortList.HasValue)
                    itemModel.IsShortList = true;
                else
                    itemModel.IsShortList = false;

                // A blank code is stored as null rather than as the blank text.
                if (!string.IsNullOrWhiteSpace(requestItemModel.ItemCode))
                    itemModel.ItemCode = requestItemModel.ItemCode;
                else
                    itemModel.ItemCode = null;




                //Add or Update ItemModel

                if (!string.IsNullOrWhiteSpace(requestItemModel.ExternalReference))
                {
                    // Upsert keyed on the request's ExternalReference. An unknown reference adds a
                    // new item; a known one updates the first item that carries it. For example,
                    // with "X-1" absent, AddNewItem inserts a row and its new ID is returned; the
                    // same request sent again finds X-1 and rewrites that row instead.
                    bool IsExternalReferenceExists = this.IsExternalReferenceExists(requestItemModel.ExternalReference);

                    if (!IsExternalReferenceExists)
                    {
                        itemModel.ExternalReference = requestItemModel.ExternalReference;
                        itemModel.CreatedUser = UserId;
                        itemModel.CreatedAt = DateTime.Now;
                        int ItemID = this.AddNewItem(itemModel);

                        response.ItemID = ItemID;
                        response.EmailAddress = requestItemModel.EmailAddress;
                        response.CustomMessage = "The Item was added successfully.";
                        response.SystemMessage = "";
                        response.ActionName = "ItemRepository/AddNewItemForWebservice";
                        response.ErrorType = "";
                    }
                    else
                    {
                        itemModel.ExternalReference = requestItemModel.ExternalReference;
                        itemModel.UpdatedUser = UserId;
                        itemModel.UpdatedAt = DateTime.Now;
                        // The existing row's ID goes into the model because UpdateItem looks the
                        // entity up by itemModel.ItemID. ExternalReference is rewritten with the
                        // same value.
                        int ItemID = dataContext.Items.Where(u => u.ExternalReference == requestItemModel.ExternalReference).Select(u => u.ItemID).FirstOrDefault();

                        itemModel.ItemID = ItemID;

                        // UpdateItem returns false on a validation failure. In that case a
                        // "Custom" error response is returned instead of a success message.
                        if (!this.UpdateItem(itemModel))
                        {
                            response.EmailAddress = requestItemModel.EmailAddress;
                            response.CustomMessage = "The Item could not be updated because its values failed validation.";
                            response.SystemMessage = "";
                            response.ActionName = "ItemRepository/AddNewItemForWebservice";
                            response.ErrorType = "Custom";
                            return response;
                        }


                        response.ItemID = ItemID;
                        response.EmailAddress = requestItemModel.EmailAddress;
                        response.CustomMessage = "The Item was added successfully.";
                        response.SystemMessage = "";
                        response.ActionName = "ItemRepository/AddNewItemForWebservice";
                        response.ErrorType = "";
                    }
                }
                else
                {
                    //Add New ItemModel
                    itemModel.ExternalReference = requestItemModel.ExternalReference;
                    // A request without an external reference takes the add path every time, so
                    // repeating it creates another row. The blank reference from the request is
                    // stored exactly as given.
                    itemModel.CreatedUser = UserId;
                    itemModel.CreatedAt = DateTime.Now;
                    int ItemID = this.AddNewItem(itemModel);

                    response.ItemID = ItemID;
                    response.EmailAddress = requestItemModel.EmailAddress;
                    response.CustomMessage = "The Item was added successfully.";
                    response.SystemMessage = "";
                    response.ActionName = "ItemRepository/AddNewItemForWebservice";
                    response.ErrorType = "";
                }
            }
            catch (Exception ex)
            {

                // Exceptions from any step end here, including a validation failure that
                // AddNewItem logs and rethrows. The exception message goes into SystemMessage, and
                // ItemID is not set on this path.
                response.EmailAddress = requestItemModel.EmailAddress;
                response.CustomMessage = "Error generating at Add New Item For Web service.";
                response.SystemMessage = ex.Message.ToString();
                response.ActionName = "ItemRepository/AddNewItemForWebservice";
                response.ErrorType = "System";
            }
            return response;
        }

        public bool IsExternalReferenceExists(string externalReference)
        {
            try
            {
                // Loads every item that carries this reference and reports whether there was at
                // least one. Soft-deleted items count, so a deleted item's reference sends
                // AddNewItemForWebservice down the update path, and UpdateItem then sets that
                // row's IsDeleted back to false.
                var status = (from u in dataContext.Items where u.ExternalReference == externalReference select u).ToList();

                if (status.Count() > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                // Logs under "ItemRepository/IsExternalReferenceExists" and rethrows. Inside
                // AddNewItemForWebservice the rethrown error becomes a "System" response.
                var errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "ItemRepository/IsExternalReferenceExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is External Reference Exists Or Not");
                throw ex;
            }
        }
    }
}
