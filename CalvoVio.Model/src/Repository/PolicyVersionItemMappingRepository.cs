/*
 * Reads, removes and replaces the items attached to a policy version, grouped by item group kind,
 * using the shared dataContext and the inherited GetBy, AddNew and Delete. The read runs a raw SQL
 * query and shapes its rows into PolicyVersionItemWithModel objects. UpdateItemMultiple works as a
 * replace: it deletes the existing rows for each affected group and policy version, then calls
 * AddItemMultiple to insert the incoming models. Failures are written through
 * ErrorLogHandling.SaveError. The read and write methods then rethrow, while the delete method
 * reports failure by returning false.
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
    /// Repository PolicyVersionItemMapping
    /// </summary>
    public class PolicyVersionItemMappingRepository : BaseRepository<PolicyVersionItem, CalvoVioDBContext>, IPolicyVersionItemMappingRepository
    {
        #region  Implementation IPolicyVersionItemMappingRepository

        /// <summary>
        /// GetPolicyVersionItemByPolicyVersionID
        /// </summary>
        /// <param name="policyVersionID"></param>
        /// <param name="itemgroupkindId"></param>
        /// <returns></returns>
        public List<PolicyVersionItemWithModel> GetPolicyVersionItemByPolicyVersionID(int policyVersionID, int itemgroupkindId)
        {
            List<PolicyVersionItemWithModel> lstPolicyVersionItemWithModel = new List<PolicyVersionItemWithModel>();

            try
            {
                // SqlQuery returns a DbSqlQuery, which is not IQueryable, so the Where, Select and
                // OrderBy below run in memory over every row this query returns rather than in
                // SQL.
                var query = dataContext.PolicyVersionItemWithOtherDatas.SqlQuery("dbo.GetAllPolicyVersionItem");

                // Keeps only rows that match both the policy version and the group kind, copies
                // them field by field into the model and sorts by ItemID. For example, policy
                // version 12 and kind 3 return just those rows, in ascending item order. If
                // nothing matches, the result is an empty list, not null.
                lstPolicyVersionItemWithModel = query.Where(policyversionitem => (policyversionitem.PolicyVersionID == policyVersionID && policyversionitem.ItemGroupKindID == itemgroupkindId))
                   .Select(policyversionitem => new PolicyVersionItemWithModel
                   {
                       PolicyVersionID = policyversionitem.PolicyVersionID,
                       PolicyVersionItemID = policyversionitem.PolicyVersionItemID,
                       ItemID = policyversionitem.ItemID,
                       ItemGroupKindID = policyversionitem.ItemGroupKindID,
                       Amount = policyversionitem.Amount,
                       UnitOfMeasureID = policyversionitem.UnitOfMeasureID,
                       UnitOfMeasureName = policyversionitem.UnitOfMeasureName,
                       ItemCode = policyversionitem.ItemCode,
                       ItemDescription = policyversionitem.ItemDescription,
                       ItemGroupKindName = policyversionitem.ItemGroupKindName,
                       ItemName = policyversionitem.ItemName,
                       ItemPrice = policyversionitem.ItemPrice,
                        ItemPriceExternal = policyversionitem.ItemPriceExternal
                   }).OrderBy(p => p.ItemID).ToList();
                       
                   
                    


                return lstPolicyVersionItemWithModel;

            }
            catch (Exception ex)
            {
                var objclsErrorHanddling = new ErrorLogHandling();
                // Logs the stack trace and message under this method's name, then rethrows to the
                // caller.
                objclsErrorHanddling.SaveError("", "System", "PolicyVersionItemMappingRepository/GetPolicyVersionItemByPolicyVersionID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Policy Version Item By Policy Version ID");
                throw ex;
            }
        }

        /// <summary>
        /// DeletePolicyVersionItem
        /// </summary>
        /// <param name="policyversionitemID"></param>
        /// <returns></returns>
        public bool DeletePolicyVersionItem(int policyversionitemID)
        {

            PolicyVersionItem objPolicyVersionItem;

            try
            {
                // Looks up the row with this ID through the inherited GetBy; a null result means
                // there is nothing to delete.
                objPolicyVersionItem = GetBy(pd => pd.PolicyVersionItemID == policyversionitemID);

                if (objPolicyVersionItem != null)
                {
                    Delete(objPolicyVersionItem);
                    return true;
                }
                else {

                    // A missing row is also reported as true, so true covers both a removed row
                    // and one that was already absent.
                    return true;

                }
            }
            catch (Exception ex)
            {
                var objclsErrorHanddling = new ErrorLogHandling();
                objclsErrorHanddling.SaveError("", "System", "PolicyVersionItemMappingRepository/DeletePolicyVersionItem", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Policy Version Item");
                // Any exception is logged and turned into false instead of propagating, unlike the
                // other methods here.
                return false;
            }

        }
        /// <summary>
        /// AddItemMultiple
        /// </summary>
        /// <param name="itemgroupkind"></param>
        /// <param name="policyVersionItemrModel"></param>
        public bool AddItemMultiple(string itemgroupkind, IList<PolicyVersionItemModel> policyVersionItemrModel)
        {
            var success = false;

            PolicyVersionItem objPolicyVerItem;

            try
            {

                // Builds a new entity for each model and passes it to the inherited AddNew. An
                // empty list adds nothing and still returns true.
                foreach (var item in policyVersionItemrModel)
                {
                    objPolicyVerItem = new PolicyVersionItem();

                    objPolicyVerItem.ItemID = item.ItemID;
                    objPolicyVerItem.PolicyVersionID = item.PolicyVersionID;
                    objPolicyVerItem.ItemGroupKindID = item.ItemGroupKindID;
                    // PolicyVersionItemID is copied from the model as well, so the new entity
                    // carries whatever value the caller supplied.
                    objPolicyVerItem.PolicyVersionItemID = item.PolicyVersionItemID;
                    objPolicyVerItem.Amount = item.Amount;
                    objPolicyVerItem.ItemPrice = item.ItemPrice;
                    objPolicyVerItem.ItemDescription = item.ItemDescription;


                    AddNew(objPolicyVerItem);

                }


                success = true;
            }
            catch (DbEntityValidationException dbEx)
            {
                string dbError = string.Empty;

                // Formats each validation result's entity type, tracking state and property errors
                // into the detail text passed to SaveError, before the exception is rethrown.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    dbError = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        dbError += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                           validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var objclsErrorHanddling = new ErrorLogHandling();
                objclsErrorHanddling.SaveError("", "System", "PolicyVersionItemMappingRepository/AddItemMultiple", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), dbError);

                throw dbEx;
            }
            catch (Exception ex)
            {
                var objclsErrorHanddling = new ErrorLogHandling();
                objclsErrorHanddling.SaveError("", "System", "PolicyVersionItemMappingRepository/AddItemMultiple", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update_FlexChartSetting Add Item Multiple");
                throw ex;
            }

            // Only reached when no exception was thrown, so callers see either true or an
            // exception.
            return success;
        }

        /// <summary>
        /// UpdateItemMultiple
        /// </summary>
        /// <param name="itemgroupkind"></param>
        /// <param name="policyversionId"></param>
        /// <param name="policyVersionItemrModel"></param>
        /// <returns></returns>
        public bool UpdateItemMultiple(string itemgroupkind, int policyversionId, IList<PolicyVersionItemModel> policyVersionItemrModel)
        {

            var success = false;

            List<PolicyVersionItem> lstPolicyVersionItem;
            try
            {
                // For each incoming model, fetches and deletes every stored row with that model's
                // group kind and PolicyVersionID. In this branch the models' own PolicyVersionID
                // decides which rows go, not the policyversionId argument. Several models with the
                // same pair each run this query.
                foreach (PolicyVersionItemModel item in policyVersionItemrModel)
                {

                    item.ItemGroupKindID = item.ItemGroupKindID;


                    lstPolicyVersionItem = dataContext.PolicyVersionItems.Where(c => c.ItemGroupKindID == item.ItemGroupKindID && c.PolicyVersionID == item.PolicyVersionID).ToList();

                    foreach (var polver in lstPolicyVersionItem)
                    {
                        Delete(polver);
                    }


                }


                // An empty list means the group should end up with no items. Since no model
                // supplies the group kind ID, it has to be derived from the itemgroupkind name,
                // and the policy version comes from policyversionId.
                if (policyVersionItemrModel.Count() == 0)
                {

                    int ItemGroupKindID = 0;


                    // The name is compared case-sensitively with the enum member's name. The
                    // override from the first PolicyConfigurations row is used when it is
                    // positive: an override of 7 gives ID 7, while null or 0 falls back to the
                    // enum's own numeric value. A name that matches neither member leaves the ID
                    // at 0.
                    if (itemgroupkind == ItemGroupKindIDEnum.Addtions.ToString())
                    {
                        var addition = dataContext.PolicyConfigurations.Select(pc => pc.ItemGroupKindIDForAddition).FirstOrDefault();
                        if (addition != null && addition > 0)
                        {
                            ItemGroupKindID = Convert.ToInt32(addition);
                        }
                        else {
                            ItemGroupKindID = (int)ItemGroupKindIDEnum.Addtions;
                        }


                    }
                    else if (itemgroupkind == ItemGroupKindIDEnum.Deductions.ToString())
                    {
                        var deduction = dataContext.PolicyConfigurations.Select(pc => pc.ItemGroupKindIDForDeduction).FirstOrDefault();
                        if (deduction != null && deduction > 0)
                        {
                            ItemGroupKindID = Convert.ToInt32(deduction);
                        }
                        else {
                            ItemGroupKindID = (int)ItemGroupKindIDEnum.Deductions;
                        }


                    }


                    // Deletes every existing row of the resolved kind under policyversionId,
                    // leaving the group empty.
                    lstPolicyVersionItem = dataContext.PolicyVersionItems.Where(c => c.ItemGroupKindID == ItemGroupKindID && c.PolicyVersionID == policyversionId).ToList();

                    foreach (var polver in lstPolicyVersionItem)
                    {
                        Delete(polver);
                    }
                }


                // Inserts the incoming models after the deletes above, so the stored rows for each
                // affected group are replaced by the new list.
                if (policyVersionItemrModel.Count() > 0)
                {
                    AddItemMultiple(itemgroupkind, policyVersionItemrModel);
                }


                success = true;
            }
            catch (DbEntityValidationException dbEx)
            {
                string dbError = string.Empty;

                // Same validation-error formatting and logging as in AddItemMultiple, tagged with
                // this method's name.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    dbError = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        dbError += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                           validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var objclsErrorHanddling = new ErrorLogHandling();
                objclsErrorHanddling.SaveError("", "System", "PolicyVersionItemMappingRepository/UpdateItemMultiple", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), dbError);

                throw dbEx;
            }
            catch (Exception ex)
            {
                var objclsErrorHanddling = new ErrorLogHandling();
                objclsErrorHanddling.SaveError("", "System", "PolicyVersionItemMappingRepository/UpdateItemMultiple", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Item Multiple");
                throw ex;
            }


            // As in AddItemMultiple, this is only reached on success; failures surface as
            // exceptions.
            return success;
        }

        #endregion
    }
}
