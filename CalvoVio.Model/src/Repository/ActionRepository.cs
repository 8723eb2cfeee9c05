/*
 * Reads rows of the Actions table through the inherited data context and copies them into
 * ActionModel objects, either one row by its ID or all rows ordered by ActionID. Both reads use
 * the same field-by-field projection, so a column added to ActionModel must be mapped in both
 * places. On any exception, each method records the failure through ErrorLogHandling under its own
 * method tag and then rethrows it to the caller.
 */
namespace CalvoVio.Model.Repository
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.Model.DTO;
    using CalvoVio.Model.Repository.Interface;
    using CalvoVio.ErrorHanddling;

    public class ActionRepository : BaseRepository<CalvoVio.DAL.Entity.Action, CalvoVioDBContext>, IActionRepository
    {
        /// <summary>
        /// Get Action by ActionID
        /// </summary>
        /// <returns></returns>
        public Model.DTO.ActionModel GetActionByActionID(int actionId)
        {
            try
            {
                // The projection runs inside the query, so only the listed columns are read. When
                // no row matches the ID, FirstOrDefault yields null, and the caller gets null
                // rather than an exception.
                Model.DTO.ActionModel actionModel = dataContext.Actions.Where(action => action.ActionID == actionId)
                        .Select(action => new Model.DTO.ActionModel
                        {
                            ActionID = action.ActionID,
                            ActionName = action.ActionName,
                            KeyField=action.KeyField,
                            Description=action.Description,
                            CreatedAt = action.CreatedAt,
                            CreatedUser = action.CreatedUser,
                            UpdatedAt = action.UpdatedAt,
                            UpdatedUser = action.UpdatedUser,
                        }).FirstOrDefault();

                return actionModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                // The log entry gets the stack trace, the message and a fixed tag naming this
                // method, so it can be traced back here. The exception then goes on to the caller.
                errorLog.SaveError("", "System", "ActionRepository/GetActionByActionID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetActionByActionID");
                throw ex;
            }
        }

        /// <summary>
        /// Get All Action
        /// </summary>
        /// <returns></returns>
        public IList<Model.DTO.ActionModel> GetAllAction()
        {
            try
            {
                // Sorting by ActionID after the projection gives callers a fixed order. An empty
                // table yields an empty list, not null.
                List<Model.DTO.ActionModel> lstActions = dataContext.Actions
                    .Select(action => new Model.DTO.ActionModel
                    {
                        ActionID = action.ActionID,
                        ActionName = action.ActionName,
                        KeyField=action.KeyField,
                        Description=action.Description,
                        CreatedAt = action.CreatedAt,
                        CreatedUser = action.CreatedUser,
                        UpdatedAt = action.UpdatedAt,
                        UpdatedUser = action.UpdatedUser,
                    }).OrderBy(f => f.ActionID).ToList();

                return lstActions;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ActionRepository/GetAllAction", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllAction");
                throw ex;
            }

        }
    }
}
