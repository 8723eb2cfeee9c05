/*
 * Reads and writes flex button action records through an Entity Framework context inherited from
 * BaseRepository, and maps entities and stored-procedure rows to FlexButtonActionModel objects.
 * Reads build the model inside the query, taking ActionName from a lookup in Actions by ActionID
 * or from the procedure's own column. Writes copy model fields onto an entity, stamp the created
 * or updated time, and pass it to the base class's AddNew, Update or Delete. Failures are recorded
 * through ErrorLogHandling.SaveError. The reads then rethrow, while updates and deletes report
 * failure by returning false, and add returns 0 on a validation error.
 */
using CalvoVio.ErrorHanddling;
using CalvoVio.DAL.Entity;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// dataContext and the AddNew, Update, Delete and GetBy helpers are inherited from
    /// BaseRepository, and every method here works through them.
    /// </summary>
    public class FlexButtonActionRepository : BaseRepository<FlexButtonAction, DAL.CalvoVioDBContext>, IFlexButtonActionRepository
    {
        public FlexButtonActionModel GetFlexButtonActionByFlexButtonActionID(int flexButtonActionId)
        {
            try
            {
                // Filters on FlexButtonActionID and builds the model inside the query. ActionName
                // comes from a correlated lookup in Actions, so an ActionID with no matching
                // action gives a null name instead of losing the row. The outer FirstOrDefault
                // returns null when no record has this ID.
                return dataContext.FlexButtonActions.Where(flexbuttonaction => flexbuttonaction.FlexButtonActionID == flexButtonActionId).Select(flexbuttonaction => new FlexButtonActionModel 
                                                                                                         { 
                                                                                                            FlexButtonActionID = flexbuttonaction.FlexButtonActionID,
                                                                                                            FlexButtonID = flexbuttonaction.FlexButtonID,
                                                                                                            ActionID = flexbuttonaction.ActionID,
                                                                                                            ActionName = dataContext.Actions.Where(a => a.ActionID == flexbuttonaction.ActionID ).Select(a => a.ActionName).FirstOrDefault(),
                                                                                                            KeyField = flexbuttonaction.KeyField,
                                                                                                            KeyValue = flexbuttonaction.KeyValue,
                                                                                                            CreatedAt = flexbuttonaction.CreatedAt,
                                                                                                            CreatedUser = flexbuttonaction.CreatedUser,                                                                                                       
                                                                                                            UpdatedAt = flexbuttonaction.UpdatedAt,
                                                                                                            UpdatedUser = flexbuttonaction.UpdatedUser,
                                                                                                            DisplayOrder = flexbuttonaction.DisplayOrder,
                                                                                                            BackofficeUserName = flexbuttonaction.BackofficeUserName
                                                                                                         }).FirstOrDefault();
            }
            catch (Exception exception)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                // Logs with this method's location, the stack trace, the message and a fixed
                // description, then rethrows so the caller still sees the failure.
                obj.SaveError("", "System", "FlexButtonActionRepository/GetFlexButtonActionByFlexButtonActionID", exception.StackTrace.ToString(),
                              exception.Message.ToString(), "Error generating at GetFlexButtonActionByFlexButtonActionID");
                throw exception;
            }
        }

        public IList<FlexButtonActionModel> GetFlexButtonActionByFlexButtonID(int flexButtonId)
        {
            try
            {
                // The stored procedure receives flexButtonId as @p0. The Where and Select after
                // SqlQuery then run in memory over the returned rows, filtering again on
                // FlexButtonID. ActionName is read from the procedure's result column, not looked
                // up in Actions.
                var obj = (dataContext.FlexButtonActionDatas.SqlQuery("GetAllFlexButtonActionByFlexButtonID @p0", flexButtonId)
                       .Where(flexbuttonaction => flexbuttonaction.FlexButtonID == flexButtonId)
                       .Select(flexbuttonaction => new FlexButtonActionModel
                       {
                           FlexButtonActionID = flexbuttonaction.FlexButtonActionID,
                           FlexButtonID = flexbuttonaction.FlexButtonID,
                           ActionID = flexbuttonaction.ActionID,
                           ActionName = flexbuttonaction.ActionName,
                           KeyField = flexbuttonaction.KeyField,
                           KeyValue = flexbuttonaction.KeyValue,
                           CreatedAt = flexbuttonaction.CreatedAt,
                           CreatedUser = flexbuttonaction.CreatedUser,
                           UpdatedAt = flexbuttonaction.UpdatedAt,
                           UpdatedUser = flexbuttonaction.UpdatedUser,
                           DisplayOrder = flexbuttonaction.DisplayOrder
                       })).OrderBy(f => f.FlexButtonID).ToList();
                // Every remaining row has the same FlexButtonID, and OrderBy is stable, so the
                // list keeps the order the procedure returned. BackofficeUserName is not copied in
                // this mapping, so it keeps its default value in these results.
                return obj;
            }
            catch (Exception exception)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                // Same log-then-rethrow handling as the single-record lookup, with this method's
                // location string.
                obj.SaveError("", "System", "FlexButtonActionRepository/GetFlexButtonActionByFlexButtonID", exception.StackTrace.ToString(),
                              exception.Message.ToString(), "Error generating at GetFlexButtonActionByFlexButtonID");
                throw exception;
            }
        }

        public IList<FlexButtonActionModel> GetAllFlexButtonActions()
        {
            try
            {
                // Loads every row in one query, with ActionName again taken from a correlated
                // Actions lookup. Results are sorted by FlexButtonActionID ascending. An empty
                // table gives an empty list, not null.
                var records = (from flexbuttonaction in dataContext.FlexButtonActions
                               select new FlexButtonActionModel
                           {
                               FlexButtonActionID = flexbuttonaction.FlexButtonActionID,
                               FlexButtonID = flexbuttonaction.FlexButtonID,
                               ActionID = flexbuttonaction.ActionID,
                               KeyField = flexbuttonaction.KeyField,
                               KeyValue = flexbuttonaction.KeyValue,
                               ActionName = dataContext.Actions.Where(a => a.ActionID == flexbuttonaction.ActionID)
                                                                                 .Select(a => a.ActionName).FirstOrDefault(),
                               CreatedAt = flexbuttonaction.CreatedAt,
                               CreatedUser = flexbuttonaction.CreatedUser,
                               UpdatedAt = flexbuttonaction.UpdatedAt,
                               UpdatedUser = flexbuttonaction.UpdatedUser,
                               DisplayOrder = flexbuttonaction.DisplayOrder,
                               BackofficeUserName = flexbuttonaction.BackofficeUserName
                           }).OrderBy(f=>f.FlexButtonActionID).ToList();

                return records;
            }
            catch (Exception exception)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "FlexButtonActionRepository/GetAllFlexButtonActions", exception.StackTrace.ToString(),
                              exception.Message.ToString(), "Error generating at GetAllFlexButtonActions");
                throw exception;
            }
        }

        /// <summary>
        /// Returns the new FlexButtonActionID, or 0 when entity validation fails, so callers must
        /// treat 0 as failure.
        /// </summary>
        public int AddNewFlexButtonAction(FlexButtonActionModel flexButtonActionModel)
        {
            try
            {
                var flexbuttonActionObj = new FlexButtonAction();
                flexbuttonActionObj.FlexButtonID = flexButtonActionModel.FlexButtonID;
                flexbuttonActionObj.ActionID = flexButtonActionModel.ActionID;
                flexbuttonActionObj.KeyField = flexButtonActionModel.KeyField;
                flexbuttonActionObj.KeyValue = flexButtonActionModel.KeyValue;
                flexbuttonActionObj.CreatedUser = flexButtonActionModel.CreatedUser;
                // CreatedAt is always stamped with the server's local time, and any CreatedAt on
                // the model is ignored. The UpdatedAt and UpdatedUser fields are left unset on
                // insert.
                flexbuttonActionObj.CreatedAt = DateTime.Now;
                flexbuttonActionObj.DisplayOrder = flexButtonActionModel.DisplayOrder;
                flexbuttonActionObj.BackofficeUserName = flexButtonActionModel.BackofficeUserName;
                AddNew(flexbuttonActionObj);
                // The ID is read back from the entity after AddNew returns. It holds the new key
                // only if AddNew has already saved the insert.
                return flexbuttonActionObj.FlexButtonActionID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException exception)
            {
                string err = string.Empty;
                foreach (var eve in exception.EntityValidationErrors)
                {
                    // Builds a header line per failing entity. For example, a rejected insert
                    // produces a header naming FlexButtonAction in state Added, followed by one "-
                    // Property: ..., Error: ..." line for each invalid property.
                    err = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        err = err + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "FlexButtonActionRepository/AddNewFlexButtonAction", exception.StackTrace.ToString(),
                              exception.Message.ToString(), err);
                // Validation failures are logged with the built text as the description and are
                // not rethrown.
                return 0;
            }
            catch (Exception ex)
            {   
                // Any other exception reaches the caller without being logged here.
                throw ex;
                
            }
        }


        public bool UpdateFlexButtonAction(FlexButtonActionModel flexButtonActionModel)
        {
            try
            {
                // A missing ID gives null here. The first property assignment then throws
                // NullReferenceException, which the general catch below logs and turns into false.
                var flexButtonActionObj = dataContext.FlexButtonActions.FirstOrDefault(flexButtonAction => flexButtonAction.FlexButtonActionID == flexButtonActionModel.FlexButtonActionID);

                flexButtonActionObj.FlexButtonID = flexButtonActionModel.FlexButtonID;
                flexButtonActionObj.ActionID = flexButtonActionModel.ActionID;
                flexButtonActionObj.KeyField = flexButtonActionModel.KeyField;
                flexButtonActionObj.KeyValue = flexButtonActionModel.KeyValue;
                flexButtonActionObj.UpdatedUser = flexButtonActionModel.UpdatedUser;
                flexButtonActionObj.DisplayOrder = flexButtonActionModel.DisplayOrder;
                flexButtonActionObj.BackofficeUserName = flexButtonActionModel.BackofficeUserName;
                // Only the update fields are stamped. CreatedAt and CreatedUser on the loaded
                // entity keep their stored values.
                flexButtonActionObj.UpdatedAt = DateTime.Now;
                Update(flexButtonActionObj);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException exception)
            {
                string err = string.Empty;
                foreach (var eve in exception.EntityValidationErrors)
                {
                    err = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        err = err + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "FlexButtonActionRepository/UpdateFlexButtonAction", exception.StackTrace.ToString(),
                              exception.Message.ToString(), err);
                // Validation failures are logged with the detailed property messages and reported
                // as false.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "FlexButtonActionRepository/UpdateFlexButtonAction", ex.StackTrace.ToString(),
                              ex.Message.ToString(), "Error generating at UpdateFlexButtonAction");                
                // Both catches return false, so a caller can tell a validation failure from a
                // missing record or other error only through the log.
                return false;
            }
        }

        public bool DeleteFlexButtonAction(int flexButtonActionId)
        {
            try
            {
                // GetBy is called with an ID predicate. A null result means no such record, which
                // gives false without calling Delete.
                var flexButtonActionObj = GetBy(fc => fc.FlexButtonActionID == flexButtonActionId);

                if (flexButtonActionObj != null)
                {
                    Delete(flexButtonActionObj);
                    return true;
                }
                return false;
            }
            catch(Exception ex)
            {
                // Errors are logged and reported as false instead of being rethrown, unlike in the
                // read methods.
                ErrorLogHandling obj = new ErrorLogHandling();
                obj.SaveError("", "System", "FlexButtonActionRepository/DeleteFlexButtonAction", ex.StackTrace.ToString(),
                              ex.Message.ToString(), "Error generating at DeleteFlexButtonAction");
                return false;
            }
        }
    }
}
