/*
 * Reads the flex buttons linked to a lead flow. Each link row is joined to its flex button, only
 * active buttons are kept, and the results are sorted by name. One method also runs a stored
 * procedure for each button to load its actions in display order, then rewrites each action's link
 * through a flex button repository using a caller-supplied id and security key id. The other
 * method returns the bare button rows. Both methods log any exception through the error log
 * handler and then rethrow it.
 */
using CalvoVio.DAL;
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using System.Data.Entity;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    public class LeadFlowFlexButtonRepository : BaseRepository<LeadFlowFlexButton, CalvoVioDBContext>, ILeadFlowFlexButtonRepository
    {
        /// <summary>
        /// Each repository instance creates its own flex button repository, which is used only to
        /// resolve link placeholders on action rows.
        /// </summary>
        private IFlexButtonRepository flexButtonRepository = new FlexButtonRepository();

        /// <summary>
        /// Works in two passes: it builds the button list, then fills each button's action list.
        /// Only LeadflowID filters the query; id and securityKeyId are passed solely to placeholder
        /// resolution.
        /// </summary>
        public IList<LeadFlowFlexButtonModel> GetLeadFlowFlexButtonByLeadflowID(int id, int LeadflowID, int securityKeyId)
        {
            try
            {
                // The inner join drops any link row whose button is missing or inactive. The name
                // ordering runs in the database before ToList materializes the results.
                var data = dataContext.LeadFlowFlexButtons
                    .Join(dataContext.FlexButtons, leadFlowFlexbutton => leadFlowFlexbutton.FlexButtonID, flexButton => flexButton.FlexButtonID, (leadFlowFlexbutton, flexButton) => new { leadFlowFlexbutton, flexButton })
                    .Where(h => h.leadFlowFlexbutton.LeadFlowID == LeadflowID && h.flexButton.IsActive == true)
                    .Select(h => new LeadFlowFlexButtonModel
                    {
                        FlexButtonID = h.leadFlowFlexbutton.FlexButtonID,
                        LeadFlowFlexButtonID = h.leadFlowFlexbutton.LeadFlowFlexButtonID,
                        LeadFlowID = h.leadFlowFlexbutton.LeadFlowID,
                        Name = h.flexButton.Name
                    }).OrderBy(t => t.Name).ToList();


                //Get action details
                for (int i = 0; i < data.Count; i++)
                {
                    // Makes one stored procedure round trip per button, so three buttons cost
                    // three extra queries. Rows are copied into new models, and the DisplayOrder
                    // sort runs in memory after materialization.
                    var flexButtonActionList = dataContext.Database.SqlQuery<FlexButtonActionModel>("dbo.GetFlexButtonDetailsByButtonId @p0", data[i].FlexButtonID)
                        .Select(flexButtonAction => new FlexButtonActionModel
                        {
                            FlexButtonActionID = flexButtonAction.FlexButtonActionID,
                            FlexButtonID = flexButtonAction.FlexButtonID,
                            ActionID = flexButtonAction.ActionID,
                            KeyField = flexButtonAction.KeyField,
                            KeyValue = flexButtonAction.KeyValue,
                            CreatedAt = flexButtonAction.CreatedAt,
                            CreatedUser = flexButtonAction.CreatedUser,
                            UpdatedAt = flexButtonAction.UpdatedAt,
                            UpdatedUser = flexButtonAction.UpdatedUser,
                            FlexURLID = flexButtonAction.FlexURLID,
                            FlexURLLink = flexButtonAction.FlexURLLink,
                            QueryData = flexButtonAction.QueryData,
                            TargetURL = flexButtonAction.TargetURL,
                            BackofficeUserName = flexButtonAction.BackofficeUserName,
                            DisplayOrder = flexButtonAction.DisplayOrder
                        }).ToList().OrderBy(fbd => fbd.DisplayOrder).ToList();

                    for (int actionCount = 0; actionCount < flexButtonActionList.Count; actionCount++)
                    {
                        // Replaces each action's link with the value resolved from its QueryData,
                        // the caller's id and security key id, and the link it already held.
                        flexButtonActionList[actionCount].FlexURLLink = flexButtonRepository.GetFlexUrlPlaceHolder(flexButtonActionList[actionCount].QueryData, id, securityKeyId, flexButtonActionList[actionCount].FlexURLLink);
                    }

                    data[i].FlexButtonActionList = flexButtonActionList.ToList();
                }

                // If no active buttons match, the action loop never runs and an empty list is
                // returned.
                return data;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Records the method path, stack trace and message before the exception is
                // rethrown to the caller.
                errorLog.SaveError(string.Empty, "System", "LeadFlowFlexButtonRepository/GetLeadFlowFlexButtonByLeadflowID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get LeadFlow FlexButton By LeadflowID");
                throw ex;
            }
        }

        /// <summary>
        /// Uses the same join, active filter and name ordering as the method above, but makes no
        /// stored procedure calls, so this method never fills the action lists.
        /// </summary>
        public IList<LeadFlowFlexButtonModel> GetLeadFlowFlexButtonByLeadflowIDForLeadFLow(int leadFlowID)
        {
            try
            {
                var leadFlowFlexButtonModelList = dataContext.LeadFlowFlexButtons
                    .Join(dataContext.FlexButtons, leadFlowFlexbutton => leadFlowFlexbutton.FlexButtonID, flexButton => flexButton.FlexButtonID, (leadFlowFlexbutton, flexButton) => new { leadFlowFlexbutton, flexButton })
                    .Where(h => h.leadFlowFlexbutton.LeadFlowID == leadFlowID && h.flexButton.IsActive == true)
                    .Select(h => new LeadFlowFlexButtonModel
                    {
                        FlexButtonID = h.leadFlowFlexbutton.FlexButtonID,
                        LeadFlowFlexButtonID = h.leadFlowFlexbutton.LeadFlowFlexButtonID,
                        LeadFlowID = h.leadFlowFlexbutton.LeadFlowID,
                        Name = h.flexButton.Name
                    })
                    .OrderBy(t => t.Name)
                    .ToList();

                // The list is empty when the lead flow has no linked active buttons.
                return leadFlowFlexButtonModelList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Logs under this method's own path and message, then rethrows the same exception.
                errorLog.SaveError(string.Empty, "System", "LeadFlowFlexButtonRepository/GetLeadFlowFlexButtonByLeadflowIDForLeadFLow", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get LeadFlow FlexButton By LeadflowID for LeadFlow");
                throw ex;
            }
        }
    }
}
