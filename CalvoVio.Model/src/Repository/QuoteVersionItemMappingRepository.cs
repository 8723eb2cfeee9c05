/*
 * Reads, deletes and replaces the line items attached to a quote version, and lists the catalogue
 * items of one item group. The kind ids 1 and 2 are derived from text such as "additions" or
 * "deductions", with different spellings and case rules in different methods. An update works as a
 * replace: UpdateItemMultiple deletes the existing rows of a kind for a version, then hands the
 * list to AddItemMultiple, which builds and adds new entities. Every method logs failures through
 * ErrorLogHandling; all of them rethrow except the delete, which returns false instead.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using QuoteVersionItem = CalvoVio.DAL.Entity.QuoteVersionItem;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.SqlServer;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository over the QuoteVersionItem entity and CalvoVioDBContext; dataContext, GetBy,
    /// Delete and AddNew come from the base class.
    /// </summary>
    public class QuoteVersionItemMappingRepository : BaseRepository<QuoteVersionItem, CalvoVioDBContext>, IQuoteVersionItemMappingRepository
    {
        #region Get Quote Version Item By Quote VersionID

        /// <summary>
        /// Returns the items of one quote version through the dbo.GetAllVersionItem stored
        /// procedure, filtered by a kind code derived from itemType.
        /// </summary>
        public List<VersionItemWithModel> GetQuoteVersionItemByQuoteVersionID(int quoteversionID, string itemType)
        {
            List<VersionItemWithModel> versionitemmodellist;

            try
            {
                // The kind code sent to the procedure is matched case-insensitively: "Additions"
                // gives 1, "DEDUCTIONS" gives 2, and any other text leaves 0. A null itemType
                // throws inside the try and is logged and rethrown.
                int itemTypeCount = 0;
                if (itemType.ToLower() == "additions")
                {
                    itemTypeCount = 1;
                }
                else if (itemType.ToLower() == "deductions")
                {
                    itemTypeCount = 2;
                }

                // The results of SqlQuery are enumerated as plain objects, so the projection and
                // the ordering by ItemID run in memory after the rows are read.
                var data = dataContext.QuoteVersionItemWithOtherDatas.SqlQuery("dbo.GetAllVersionItem @p0,@p1", quoteversionID, (int)itemTypeCount);
                versionitemmodellist = data.Select(quoteversionitem => new VersionItemWithModel
                {
                    QuoteVersionID = quoteversionitem.QuoteVersionID,
                    QuoteVersionItemID = quoteversionitem.QuoteVersionItemID,
                    ItemID = quoteversionitem.ItemID,
                    ItemGroupKindID = quoteversionitem.ItemGroupKindID,
                    Amount = quoteversionitem.Amount,
                    UnitOfMeasureID = quoteversionitem.UnitOfMeasureID,
                    UnitOfMeasureName = quoteversionitem.UnitOfMeasureName,
                    ItemCode = quoteversionitem.ItemCode,
                    ItemDescription = quoteversionitem.ItemDescription,
                    ItemGroupKindName = quoteversionitem.ItemGroupKindName,
                    ItemName = quoteversionitem.ItemName,
                    ItemPrice = quoteversionitem.ItemPrice,
                    ItemPriceExternal = quoteversionitem.ItemPriceExternal,
                    CashPayoff = quoteversionitem.CashPayoff,
                    IsIncludeRecurrentPriceCalculation = quoteversionitem.IsIncludeRecurrentPriceCalculation,
                   
                }).OrderBy(s => s.ItemID).ToList();

                return versionitemmodellist;
            }
            catch (Exception ex)
            {
                // The error is logged with a fixed "System" user and the method's path as the
                // source before being rethrown to the caller.
                ErrorLogHandling errlog = new ErrorLogHandling();
                errlog.SaveError("", "System", "QuoteVersionItemMappingRepository/GetQuoteVersionItemByQuoteVersionID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Quote Version Item By Quote Version ID");
                throw ex;

            }
           
        }

        #endregion

        #region Delete Quote Version Item
        /// <summary>
        /// Deletes one quote version item by its id and reports success as a flag rather than
        /// throwing.
        /// </summary>
        public bool DeleteQuoteVersionItem(int quoteversionitemID)
        {
            try
            {

                QuoteVersionItem quote = GetBy(qd => qd.QuoteVersionItemID == quoteversionitemID);
                if (quote != null)
                {
                    Delete(quote);
                    return true;
                }

                // A missing id is not an error: it returns true just like a real delete. False is
                // returned only when an exception was caught and logged.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errlog = new ErrorLogHandling();
                errlog.SaveError("", "System", "QuoteVersionItemMappingRepository/DeleteQuoteVersionItem", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Quote Version Item");
                return false;
            }

        }
        #endregion

        #region  Add Item Multiple
        /// <summary>
        /// Builds one new QuoteVersionItem per model and passes each to AddNew, with the group kind
        /// forced by the itemgroupkind text.
        /// </summary>
        public bool AddItemMultiple(string itemgroupkind, IList<QuoteVersionItemModel> quoteVersionItemrModel)
        {
            try
            {
                foreach (var item in quoteVersionItemrModel)
                {
                    QuoteVersionItem quote1 = new QuoteVersionItem();
                    quote1.ItemID = item.ItemID;
                    quote1.QuoteVersionID = item.QuoteVersionID;

                    // The matches are exact and case-sensitive. The literal text "null" keeps the
                    // model's own kind id and leaves CashPayoff unset. "Addtions" forces kind 1.
                    // Any other text, including "Deductions" or a differently cased word, forces
                    // kind 2 with CashPayoff false.
                    if (itemgroupkind == "null")
                    {
                        quote1.ItemGroupKindID = item.ItemGroupKindID;
                    }
                    else if (itemgroupkind == "Addtions")
                    {
                        quote1.ItemGroupKindID = 1;
                        // For example, a model with ItemGroupKindID 5 and CashPayoff null, passed
                        // with "Addtions", is stored with kind 1 and CashPayoff false.
                        if (item.CashPayoff != null)
                        {
                            quote1.CashPayoff = item.CashPayoff;
                        }
                        else
                        {
                            quote1.CashPayoff = false;
                        }
                       
                    }
                    else
                    {
                        quote1.ItemGroupKindID = 2;
                        quote1.CashPayoff = false;
                    }
                    // The model's QuoteVersionItemID is copied onto the new entity along with the
                    // amount, price and description.
                    quote1.QuoteVersionItemID = item.QuoteVersionItemID;
                    quote1.Amount = item.Amount;
                    quote1.ItemPrice = item.ItemPrice;
                    quote1.ItemDescription = item.ItemDescription;
                    AddNew(quote1);
                }
                // True is returned only after the loop has passed every model to AddNew; any
                // failure throws instead.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds a message from an entity header followed by one line per failing property
                // and its error, logs it as the detail text, then rethrows the validation
                // exception.
                string validationerror = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    validationerror = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                       validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        validationerror = validationerror + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errlog = new ErrorLogHandling();
                errlog.SaveError("", "System", "QuoteVersionItemMappingRepository/AddItemMultiple", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), validationerror);
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errlog = new ErrorLogHandling();
                errlog.SaveError("", "System", "QuoteVersionItemMappingRepository/AddItemMultiple", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update_FlexChartSetting Add Item Multiple");
                throw ex;
            }
           

        }
        #endregion

        #region GetAllItemByItemGroupID

        /// <summary>
        /// Lists the non-deleted items of one item group, ordered by ItemID, each joined with its
        /// type name, group name, unit name and group kind.
        /// </summary>
        public IList<ItemModel> GetAllItemByItemGroupID(int itemGroupId)
        {
            IList<ItemModel> itemModels;
            try
            {
                // The lookups inside the projection are subqueries on the same context, so they
                // are translated with the main query and run when ToList executes. A lookup with
                // no matching row yields the default from FirstOrDefault, not an exception.
                var data = dataContext.Items.Where(itemg => (itemg.ItemGroupID == itemGroupId) && (itemg.IsDeleted == false)).Select(itemg => new ItemModel
                {
                    ItemGroupID = itemg.ItemGroupID,
                    ItemTypeID = itemg.ItemTypeID,
                    ItemTypeName = dataContext.ItemTypes.Where(it => it.ItemTypeID == itemg.ItemTypeID).Select(it => it.ItemTypeName).FirstOrDefault(),
                    ItemName = itemg.ItemName,
                    ItemID = itemg.ItemID,
                    IsActive = itemg.IsActive,
                    ItemPrice = itemg.ItemPrice,
                    ItemCode = itemg.ItemCode,
                    UnitOfMeasureID = itemg.UnitOfMeasureID,
                    ItemPriceExternal = itemg.ItemPriceExternal,
                    ItemDescription = itemg.ItemDescription,
                    ItemGroupName = dataContext.ItemGroups.Where(ig => ig.ItemGroupID == itemg.ItemGroupID).Select(ig => ig.ItemGroupName).FirstOrDefault(),
                    UnitOfMeasureName = dataContext.UnitOfMeasures.Where(u => u.UnitOfMeasureID == itemg.UnitOfMeasureID).Select(u => u.UnitOfMeasureName).FirstOrDefault(),
                    ItemGroupKindID = dataContext.ItemGroups.Where(ig => ig.ItemGroupID == itemg.ItemGroupID).Select(ig => ig.ItemGroupKindID).FirstOrDefault(),
                    IsIncludeRecurrentPriceCalculation=itemg.IsIncludeRecurrentPriceCalculation
                }).OrderBy(s => s.ItemID).ToList();
                itemModels = data;

            }
            catch (Exception ex)
            {
                ErrorLogHandling errlog = new ErrorLogHandling();
                // The log source reads "ItemRepository" rather than this class's name, which
                // matters when searching the logs.
                errlog.SaveError("", "System", "ItemRepository/GetAllItemByItemGroupID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Item By Item Group ID");
                throw ex;
            }
            return itemModels;
        }
        #endregion


        #region UpdateItems
        /// <summary>
        /// Replaces the items of one kind on a quote version: it deletes the matching rows, then
        /// re-adds the supplied list through AddItemMultiple.
        /// </summary>
        public bool UpdateItemMultiple(string itemgroupkind, int quoteversionId, IList<QuoteVersionItemModel> quoteVersionItemrModel)
        {
            try
            {
                foreach (var item in quoteVersionItemrModel)
                {
                    // A missing kind id is filled in from itemgroupkind: "Addtions" gives 1 and
                    // "Deductions" gives 2. Any other text leaves it null. This changes the
                    // caller's model objects.
                    if (item.ItemGroupKindID == null)
                    {
                        if (itemgroupkind == "Addtions")
                        {
                            item.ItemGroupKindID = 1;
                        }
                        else if (itemgroupkind == "Deductions")
                        {
                            item.ItemGroupKindID = 2;
                        }
                    }
                    // The rows to delete are matched on each model's own QuoteVersionID, not on
                    // the quoteversionId parameter, and are queried again for every model in the
                    // list.
                    List<QuoteVersionItem> quoteversionitems = dataContext.QuoteVersionItems.Where(c => (c.ItemGroupKindID == item.ItemGroupKindID) && (c.QuoteVersionID == item.QuoteVersionID)).ToList();
                    foreach (var itm in quoteversionitems)
                    {
                        Delete(itm);
                    }
                }
                // With an empty list there are no models to take a version or kind from, so the
                // parameter and the text are used instead. For example, "Deductions" with
                // quoteversionId 7 deletes every kind-2 row of version 7. Unknown text gives kind
                // 0.
                if (quoteVersionItemrModel.Count == 0)
                {
                    int kindID = 0;
                    if (itemgroupkind == "Addtions")
                    {
                        kindID = 1;
                    }
                    else if (itemgroupkind == "Deductions")
                    {
                        kindID = 2;
                    }
                    List<QuoteVersionItem> quoteversionitems = dataContext.QuoteVersionItems.Where(c => (c.ItemGroupKindID == kindID)
                         && (c.QuoteVersionID == quoteversionId)).ToList();
                    foreach (var itm in quoteversionitems)
                    {
                        Delete(itm);
                    }
                }
                if (quoteVersionItemrModel.Count > 0)
                {
                    // The same itemgroupkind text is passed on, so "Deductions" reaches the else
                    // branch there and stores kind 2. The result is ignored because
                    // AddItemMultiple either returns true or throws.
                    AddItemMultiple(itemgroupkind, quoteVersionItemrModel);
                }
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Validation errors are formatted and logged the same way as in AddItemMultiple,
                // under this method's source name, before the exception is rethrown.
                string validationerror = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    validationerror = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                       validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        validationerror = validationerror + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errlog = new ErrorLogHandling();
                errlog.SaveError("", "System", "QuoteVersionItemMappingRepository/UpdateItemMultiple", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), validationerror);
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errlog = new ErrorLogHandling();
                errlog.SaveError("", "System", "QuoteVersionItemMappingRepository/UpdateItemMultiple", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Item Multiple");
                throw ex;
            }
        }
        #endregion
    }

}
