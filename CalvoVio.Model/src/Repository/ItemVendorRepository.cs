/*
 * Reads and writes item-to-vendor links through the inherited dataContext and base-class helpers,
 * copying fields between ItemVendor entities and ItemVendorModel objects. The list readers filter
 * by item, look up each vendor's RelationName in Relations, and sort by ItemVendorReference; the
 * single-row reader leaves RelationName unset. The writers stamp CreatedAt or UpdatedAt with local
 * time, log entity validation failures and report them as 0 or false, and rethrow any other
 * exception. IsItemVendorExists reports whether a different row already holds the same vendor,
 * item and reference.
 */
using System;
using System.Data.Entity.Validation;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.Model.DTO;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Repository.Interface;

namespace CalvoVio.Model.Repository
{
    public class ItemVendorRepository : BaseRepository<ItemVendor, CalvoVioDBContext>, IItemVendorRepository
    {
        /// <summary>
        /// Returns every link for itemId, active or not, sorted by ItemVendorReference; an item
        /// with no links gives an empty list.
        /// </summary>
        public IList<ItemVendorModel> GetAllItemVendor(int itemId)
        {
            var itemVendorModelDTO = new List<ItemVendorModel>();
            ErrorLogHandling errorLogObj;
            try
            {
                // The query is only composed here, and nothing runs against the database until
                // ToList below. RelationName comes from a correlated subquery that matches
                // Relations.RelationID to the link's VendorID, so a vendor with no Relation row
                // gets a null name instead of dropping the link.
                var itemVendorObj = from itemVendor in dataContext.ItemVendors
                                    .Where(itemVendor => itemVendor.ItemID == itemId)
                                    select new ItemVendorModel
                                    {
                                        ItemVendorID = itemVendor.ItemVendorID,
                                        VendorID = itemVendor.VendorID,
                                        RelationName = (from r in dataContext.Relations where r.RelationID == itemVendor.VendorID select r.RelationName).FirstOrDefault(),
                                        ItemID = itemVendor.ItemID,
                                        ItemVendorReference = itemVendor.ItemVendorReference,
                                        CreatedAt = itemVendor.CreatedAt,
                                        CreatedUser = itemVendor.CreatedUser,
                                        UpdatedAt = itemVendor.UpdatedAt,
                                        UpdatedUser = itemVendor.UpdatedUser,
                                        IsActive = itemVendor.IsActive
                                    };
                // OrderBy is applied to the query before ToList, so the sort is part of the
                // executed query and not done in memory afterwards.
                itemVendorModelDTO = itemVendorObj.OrderBy(b => b.ItemVendorReference).ToList();
                return itemVendorModelDTO;
            }
            catch (Exception ex)
            {
                // Read failures are logged under this method's name and then rethrown, so callers
                // still see the exception.
                errorLogObj = new ErrorLogHandling();
                errorLogObj.SaveError("", "System", "ItemVendorRepository/GetAllItemVendor", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Item Vendor.");
                throw ex;
            }
        }

        /// <summary>
        /// Same projection and ordering as GetAllItemVendor, but only rows with IsActive true are
        /// kept; for example, an item with links A (active) and B (inactive) returns just A.
        /// </summary>
        public IList<ItemVendorModel> GetAllActiveItemVendor(int itemId)
        {
            var itemVendorModelDTO = new List<ItemVendorModel>();
            ErrorLogHandling errorLogObj;
            try
            {
                var itemVendorObj = from itemVendor in dataContext.ItemVendors
                                    .Where(itemVendor => itemVendor.IsActive == true && itemVendor.ItemID == itemId)
                                    select new ItemVendorModel
                                    {
                                        ItemVendorID = itemVendor.ItemVendorID,
                                        VendorID = itemVendor.VendorID,
                                        RelationName = (from r in dataContext.Relations where r.RelationID == itemVendor.VendorID select r.RelationName).FirstOrDefault(),
                                        ItemID = itemVendor.ItemID,
                                        ItemVendorReference = itemVendor.ItemVendorReference,
                                        CreatedAt = itemVendor.CreatedAt,
                                        CreatedUser = itemVendor.CreatedUser,
                                        UpdatedAt = itemVendor.UpdatedAt,
                                        UpdatedUser = itemVendor.UpdatedUser,
                                        IsActive = itemVendor.IsActive
                                    };
                itemVendorModelDTO = itemVendorObj.OrderBy(b => b.ItemVendorReference).ToList();
                return itemVendorModelDTO;
            }
            catch (Exception ex)
            {
                errorLogObj = new ErrorLogHandling();
                errorLogObj.SaveError("", "System", "ItemVendorRepository/GetAllActiveItemVendor", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Active Item Vendor.");
                throw ex;
            }
        }


        /// <summary>
        /// Looks up one link by its own ID without the Relations lookup, so RelationName stays
        /// unset on the result.
        /// </summary>
        public ItemVendorModel GetItemVendorByItemVendorID(int itemvendorId)
        {

            var itemVendorModelDTO = new ItemVendorModel();
            ErrorLogHandling errorLogObj;
            try
            {
                var itemVendorObj = from itemVendor in dataContext.ItemVendors
                                    .Where(itemVendor => itemVendor.ItemVendorID == itemvendorId)
                                    select new ItemVendorModel
                                    {
                                        ItemVendorID = itemVendor.ItemVendorID,
                                        VendorID = itemVendor.VendorID,
                                        ItemID = itemVendor.ItemID,
                                        ItemVendorReference = itemVendor.ItemVendorReference,
                                        CreatedAt = itemVendor.CreatedAt,
                                        CreatedUser = itemVendor.CreatedUser,
                                        UpdatedAt = itemVendor.UpdatedAt,
                                        UpdatedUser = itemVendor.UpdatedUser,
                                        IsActive = itemVendor.IsActive
                                    };
                // FirstOrDefault replaces the empty model created above, so an unknown ID returns
                // null rather than a blank model.
                itemVendorModelDTO = itemVendorObj.FirstOrDefault();
                return itemVendorModelDTO;
            }
        
                catch (Exception ex)
                {
                    errorLogObj = new ErrorLogHandling();
                    errorLogObj.SaveError("", "System", "ItemVendorRepository/GetItemVendorByItemVendorID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Item Vendor By Item Vendor ID");

                    throw ex;
                }
        }

        /// <summary>
        /// Builds a new entity from the model. ItemVendorID is not copied, and UpdatedAt is left
        /// unset on insert.
        /// </summary>
        public int AddNewItemVendor(ItemVendorModel itemvendorModel)
        {
            try
            {
                var itemvendorObj = new ItemVendor();
                itemvendorObj.VendorID = itemvendorModel.VendorID;
                itemvendorObj.ItemID = itemvendorModel.ItemID;
                itemvendorObj.ItemVendorReference = itemvendorModel.ItemVendorReference;
                itemvendorObj.IsActive = itemvendorModel.IsActive;
                itemvendorObj.CreatedUser = itemvendorModel.CreatedUser;
                itemvendorObj.UpdatedUser = itemvendorModel.UpdatedUser;
                // CreatedAt is taken from the server's local clock, and any CreatedAt value on the
                // incoming model is ignored.
                itemvendorObj.CreatedAt = DateTime.Now;
                // The ID is read from the entity after AddNew returns, which is where the returned
                // value comes from.
                this.AddNew(itemvendorObj);
                // Returns the new link's ItemVendorID. A return of 0 means validation failed and
                // nothing was stored.
                return itemvendorObj.ItemVendorID;
            }
            catch (DbEntityValidationException dbEx)
            {
                // The header line is assigned rather than appended for each failing entry, so when
                // several entries fail, the logged text holds only the last entry's header and
                // property errors.
                string sError = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    sError = (string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State));
                    foreach (var validationError in validationErrors.ValidationErrors)
                        sError = sError + (Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage));
                }
                var errorLogObj = new ErrorLogHandling();
                errorLogObj.SaveError("", "System", "ItemVendorRepository/AddNewItemVendor", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), sError);
                return 0;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation errors are rethrown without being logged here.
                throw ex;
            }
        }

        /// <summary>
        /// Copies every model field onto the stored row, including CreatedUser, while the row's
        /// CreatedAt is kept and UpdatedAt is set to local time.
        /// </summary>
        public bool UpdateItemVendor(ItemVendorModel itemvendorModel)
        {
            try
            {
                // If no row has this ID, itemvendorObj is null, and the next assignment throws a
                // NullReferenceException that the final catch rethrows unlogged.
                var itemvendorObj = dataContext.ItemVendors.FirstOrDefault(vobj => vobj.ItemVendorID == itemvendorModel.ItemVendorID);
                itemvendorObj.ItemVendorID = itemvendorModel.ItemVendorID;
                itemvendorObj.VendorID = itemvendorModel.VendorID;
                itemvendorObj.ItemID = itemvendorModel.ItemID;
                itemvendorObj.ItemVendorReference = itemvendorModel.ItemVendorReference;
                itemvendorObj.IsActive = itemvendorModel.IsActive;
                itemvendorObj.CreatedUser = itemvendorModel.CreatedUser;
                itemvendorObj.UpdatedUser = itemvendorModel.UpdatedUser;
                itemvendorObj.UpdatedAt = DateTime.Now;
                this.Update(itemvendorObj);
                // True means Update returned without throwing; a validation failure returns false
                // below instead.
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                string sError = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    sError = (string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State));
                    foreach (var validationError in validationErrors.ValidationErrors)
                        sError = sError + (Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage));
                }
                var errorLogObj = new ErrorLogHandling();
                errorLogObj.SaveError("", "System", "ItemVendorRepository/UpdateItemVendor", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), sError);
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns true both when the row was deleted and when no row had the ID, so true does not
        /// confirm that a delete happened.
        /// </summary>
        public bool DeleteItemVendor(int itemvendorId)
        {

            ErrorLogHandling errorLogObj;
            try
            {
                // GetBy looks for the row first, and Delete is called only when it is found.
                var itemVendorObj = this.GetBy(ev => ev.ItemVendorID == itemvendorId);
                if (itemVendorObj != null)
                {
                    this.Delete(itemVendorObj);
                }
                return true;
            }
            catch (Exception ex)
            {
                errorLogObj = new ErrorLogHandling();
                errorLogObj.SaveError("", "System", "ItemVendorRepository/DeleteItemVendor", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Item Vendor in ItemVendorRepository");

                throw ex;
            }
        }

        /// <summary>
        /// Checks for another link with the same vendor, item and reference. The itemvendorId
        /// argument excludes the row being edited from the match.
        /// </summary>
        public bool IsItemVendorExists(int itemvendorId, int vendorid, int itemid, string itemvendorreference)
        {
            ErrorLogHandling errorLogObj;
            try
            {
                // Example: a stored row with ID 5, vendor 3, item 7 and reference "A". Checking
                // (5, 3, 7, "A") ignores that row and returns false, while (0, 3, 7, "A") returns
                // true. The reference must match exactly as the database compares strings.
                return this.GetifAny(f => f.ItemVendorID != itemvendorId && f.VendorID == vendorid && f.ItemID == itemid && f.ItemVendorReference == itemvendorreference);
            }
            catch (Exception ex)
            {
                errorLogObj = new ErrorLogHandling();
                errorLogObj.SaveError("", "System", "ItemVendorRepository/IsItemVendorExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Item Vendor Exists in ItemVendorRepository");

                throw ex;
            }
        }
    }
}
