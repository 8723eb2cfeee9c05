/*
 * Reads, adds, updates and deletes time record items through the Entity Framework context and base
 * repository inherited from BaseRepository, moving data between TimeRecordItem entities and
 * TimeRecordItemModel objects. The two read methods project rows straight into models in the
 * database query and look up each item's name from Items by ItemID. The add and update methods
 * copy model fields onto an entity, stamp times from the local clock and hand it to the base
 * AddNew or Update. Most methods log failures through ErrorLogHandling under a
 * "TimeRecordItemRepository/MethodName" path and then rethrow; the stored-procedure read has no
 * handler. The update method instead reports entity validation failures by returning false.
 */
namespace CalvoVio.Model.Repository
{
   using System;
   using System.Collections.Generic;   
   using CalvoVio.Model.Repository.Interface;
   using CalvoVio.Model.DTO;
   using CalvoVio.DAL.Entity;
   using System.Linq;
   using CalvoVio.DAL;
   using CalvoVio.ErrorHanddling;

   using System.Data;
   using System.Data.Entity;
   
   /// <summary>
   /// Time Record Item Repository
   /// </summary>
   public class TimeRecordItemRepository : BaseRepository<TimeRecordItem, CalvoVioDBContext>, ITimeRecordItemRepository
   {
       /// <summary>
       /// Get All Time Record by TimeRecord Id
       /// </summary>
       /// <param name="timeRecordId">timerecord ID</param>
       /// <returns>return values</returns>
       public IList<TimeRecordItemModel> GetAllTimeRecordItemByTimeRecordId(int timeRecordId)
       {
           try
           {
               // Entity Framework translates the filter, the projection and its ItemName subquery
               // into one SQL query run by ToList. ItemName is null when no Items row matches the
               // ItemID. Ordering uses the projected ItemID, so items with IDs 7, 3 and 5 come
               // back as 3, 5, 7. A time record with no items gives an empty list, not null.
               List<TimeRecordItemModel> returnValue = dataContext.TimeRecordItems.Where(timeitem => timeitem.TimeRecordID == timeRecordId)
                   .Select(timeitem => new TimeRecordItemModel()
                   {
                       TimeRecordID = timeitem.TimeRecordID,
                       TimeRecordItemID = timeitem.TimeRecordItemID,
                       ItemID = timeitem.ItemID,
                       Amount = timeitem.Amount,
                       ItemName = dataContext.Items.Where(i => i.ItemID == timeitem.ItemID).Select(i => i.ItemName).FirstOrDefault(),
                       CreatedUser = timeitem.CreatedUser,
                       UpdatedUser = timeitem.UpdatedUser,
                       CreatedAt = timeitem.CreatedAt,
                       UpdatedAt = timeitem.UpdatedAt
                   }).OrderBy(t => t.ItemID).ToList();

               return returnValue;
           }
           catch(Exception ex)
           {
               ErrorLogHandling objError = new ErrorLogHandling();
               // Any failure in the query or materialisation is logged with its stack trace and
               // message, then thrown again to the caller.
               objError.SaveError("", "System", "TimeRecordItemRepository" + "/" + "GetAllTimeRecordItemByTimeRecordId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Time Record Item By Time Record Id");
               throw ex;
           }
       }

       /// <summary>
       /// Add nw time record item
       /// </summary>
       /// <param name="timeRecordItemModel">time record item</param>
       /// <returns>return value</returns>
       public int AddNewTimeRecordItem(TimeRecordItemModel timeRecordItemModel)
       {
           try
           {
               // Only item, time record, amount and creator are copied from the model. UpdatedUser
               // and UpdatedAt stay unset on a new row, and any CreatedAt on the model is ignored.
               TimeRecordItem newTimeRecordItem = new TimeRecordItem();
               newTimeRecordItem.ItemID = timeRecordItemModel.ItemID;
               newTimeRecordItem.TimeRecordID = timeRecordItemModel.TimeRecordID;
               newTimeRecordItem.Amount = timeRecordItemModel.Amount;
               newTimeRecordItem.CreatedUser = timeRecordItemModel.CreatedUser;
               // CreatedAt comes from the server's local clock, not from the caller.
               newTimeRecordItem.CreatedAt = DateTime.Now;
               this.AddNew(newTimeRecordItem);
               // Returns the entity's TimeRecordItemID as it stands once AddNew has returned.
               return newTimeRecordItem.TimeRecordItemID;
           }
           catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
           {
               // Builds one text message from the validation results: a header naming the entity
               // type and state, then one "- Property / Error" line per failed property.
               string errorMessage = string.Empty;
               foreach (System.Data.Entity.Validation.DbEntityValidationResult validationErrors in dbEx.EntityValidationErrors)
               {
                   errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                   foreach (System.Data.Entity.Validation.DbValidationError validationError in validationErrors.ValidationErrors)
                   {
                       errorMessage += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                   }
               }
               ErrorLogHandling objError = new ErrorLogHandling();
               // Logs the assembled validation text as the description and then rethrows, so
               // callers still see the validation exception.
               objError.SaveError("", "System", "TimeRecordItemRepository" + "/" + "AddNewTimeRecordItem", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessage);
               throw dbEx;
           }
           catch (Exception ex)
           {
               // Exceptions other than validation failures pass straight to the caller without
               // being logged here.
               throw ex;
           }
       }

       /// <summary>
       /// Update Time record item
       /// </summary>
       /// <param name="timeRecordItemModel">Time record item</param>
       /// <returns>return value</returns>
       public bool UpdateTimeRecordItem(TimeRecordItemModel timeRecordItemModel)
       {
           try
           {
               // The row is looked up by TimeRecordItemID on the context directly, not through the
               // base GetBy used by the delete method.
               TimeRecordItem objTimeRecordItem = dataContext.TimeRecordItems.FirstOrDefault(timeobj => timeobj.TimeRecordItemID == timeRecordItemModel.TimeRecordItemID);
               if (objTimeRecordItem != null)
               {
                   objTimeRecordItem.ItemID = timeRecordItemModel.ItemID;
                   objTimeRecordItem.TimeRecordID = timeRecordItemModel.TimeRecordID;
                   // This assigns the same ID the row was just found by, so the key does not
                   // change.
                   objTimeRecordItem.TimeRecordItemID = timeRecordItemModel.TimeRecordItemID;
                   objTimeRecordItem.Amount = timeRecordItemModel.Amount;
                   
                   // Creator and creation time are overwritten from the model. Callers must pass
                   // the original values back, or the stored ones are replaced, for example with a
                   // default DateTime if the model's CreatedAt was never set.
                   objTimeRecordItem.CreatedUser = timeRecordItemModel.CreatedUser;
                   objTimeRecordItem.UpdatedUser = timeRecordItemModel.UpdatedUser;
                   objTimeRecordItem.CreatedAt = timeRecordItemModel.CreatedAt;
                   // UpdatedAt always comes from the server clock, whatever the model holds.
                   objTimeRecordItem.UpdatedAt = DateTime.Now;
                   this.Update(objTimeRecordItem);
                   return true;
               }
               // An unknown TimeRecordItemID gives false without any write or log entry.
               return false;
           }
           catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
           {
               string errorMessage = string.Empty;
               foreach (System.Data.Entity.Validation.DbEntityValidationResult validationErrors in dbEx.EntityValidationErrors)
               {
                   errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                   foreach (System.Data.Entity.Validation.DbValidationError validationError in validationErrors.ValidationErrors)
                   {
                       errorMessage += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                   }
               }
               ErrorLogHandling objError = new ErrorLogHandling();
               objError.SaveError("", "System", "TimeRecordItemRepository" + "/" + "UpdateTimeRecordItem", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessage);
               // A validation failure is logged and also yields false. Callers cannot tell it
               // apart from a missing row by the return value.
               return false;
           }
           catch (Exception ex)
           {
               throw ex;
           }
       }

       /// <summary>
       /// Delete Time record item
       /// </summary>
       /// <param name="timeRecordItemId"> time record item id</param>
       /// <returns>return value</returns>
       public bool DeleteTimeRecordItem(int timeRecordItemId)
       {
           try
           {
               // Finds the row through the base GetBy; deletion happens only when GetBy returns an
               // entity.
               TimeRecordItem timeRecordItem = this.GetBy(wf => wf.TimeRecordItemID == timeRecordItemId);
               if (timeRecordItem != null)
               {
                   this.Delete(timeRecordItem);
                   return true;
               }
               // A missing row gives false; only exceptions from lookup or delete are logged and
               // rethrown.
               return false;
           }
           catch (Exception ex)
           {
               ErrorLogHandling objError = new ErrorLogHandling();
               objError.SaveError("", "System", "TimeRecordItemRepository" + "/" + "DeleteTimeRecordItem", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Time Record Item");
               throw ex;
           }
       }

       /// <summary>
       ///  Item by Time Record Item Group
       /// </summary>
       /// <returns>Returns values</returns>
       public IList<ItemDataWithOtherDataModel> GetAllItemByTimeRecordItemGroup()
       {
           // The stored procedure name is sent as raw SQL, and its columns are mapped onto
           // ItemDataWithOtherDatas entities. The Select and OrderBy then run in memory over the
           // fetched rows, giving a list sorted by ItemID. No handler is present, so database
           // errors reach the caller unlogged.
           var result = this.dataContext.ItemDataWithOtherDatas.SqlQuery("dbo.GetTimeRecordItemByItemKind")
               .Select(item => new ItemDataWithOtherDataModel
                                                                    {
                                                                        ItemGroupID = item.ItemGroupID,
                                                                        ItemGroupKindID = item.ItemGroupKindID,
                                                                        ItemGroupKindName = item.ItemGroupKindName,
                                                                        ItemGroupName = item.ItemGroupName,
                                                                        ItemID = item.ItemID,
                                                                        ItemName = item.ItemName,
                                                                        ItemPrice = item.ItemPrice
                                                                    })
               .OrderBy(t => t.ItemID).ToList();

           return result;
       }

       /// <summary>
       /// Get All Time Record By Time Record Item
       /// </summary>
       /// <param name="timeRecordItemId">time record item Id</param>
       /// <returns>return values</returns>
       public TimeRecordItemModel GetAllTimeRecordItemByTimeRecordItemId(int timeRecordItemId)
       {
           try
           {
               // Same projection as the time-record query, filtered by the item's own ID.
               // FirstOrDefault returns null when no row has that ID, so callers must check for
               // null despite the "GetAll" name.
               TimeRecordItemModel list = dataContext.TimeRecordItems.Where(timeitem => timeitem.TimeRecordItemID == timeRecordItemId)
                   .Select(timeitem => new TimeRecordItemModel()
                   {
                       TimeRecordID = timeitem.TimeRecordID,
                       TimeRecordItemID = timeitem.TimeRecordItemID,
                       ItemID = timeitem.ItemID,
                       Amount = timeitem.Amount,
                       ItemName = dataContext.Items.Where(i => i.ItemID == timeitem.ItemID).Select(i => i.ItemName).FirstOrDefault(),
                       CreatedUser = timeitem.CreatedUser,
                       UpdatedUser = timeitem.UpdatedUser,
                       CreatedAt = timeitem.CreatedAt,
                       UpdatedAt = timeitem.UpdatedAt
                   }).FirstOrDefault();
               return list;
           }
           catch (Exception ex)
           {
               ErrorLogHandling objError = new ErrorLogHandling();
               // Logs under this method's path with its own description, then rethrows the
               // exception.
               objError.SaveError("", "System", "TimeRecordItemRepository" + "/" + "GetAllTimeRecordItemByTimeRecordItemId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Time Record Item By Time Record Item Id");
               throw ex;
           }
       }
   }
}
