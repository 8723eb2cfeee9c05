/*
 * Reads, creates, updates and deletes the rule actions attached to web form fields, translating
 * between the WebFormFieldRuleAction entity and WebFormFieldRuleActionModel. Reads build the
 * models inside the query projection, while writes copy model values onto an entity and pass it to
 * the inherited AddNew, Update or Delete helpers. Every method logs a failure through
 * ErrorLogHandling and rethrows it, except update validation failures, which return false.
 * Deleting an action first removes the WebFormFieldRule rows that point at it, and a duplicate
 * check lets callers reject a second action of the same kind on one field.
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
    /// Uses the dataContext and the AddNew, Update, Delete, GetBy and GetifAny helpers inherited
    /// from BaseRepository over CalvoVioDBContext.
    /// </summary>
    public class WebFormFieldRuleActionRepository : BaseRepository<WebFormFieldRuleAction, CalvoVioDBContext>, IWebFormFieldRuleActionRepository
    {
        public IList<WebFormFieldRuleActionModel> GetWebFormFieldRuleActionByWebFormFieldID(int webFormFieldID)
        {

            // The null here is never returned: a failed query rethrows, and ToList yields an empty
            // list when no action belongs to the field.
            List<WebFormFieldRuleActionModel> resultSet = null;
            try
            {
                // Projecting inside Select makes the query return only the mapped columns as
                // models, so callers never receive tracked entities; the query runs at ToList.
                resultSet = dataContext.WebFormFieldRuleActions.Where(webFromFieldRuleAction => webFromFieldRuleAction.WebFormFieldID == webFormFieldID).Select(webFromFieldRuleAction => new WebFormFieldRuleActionModel
                {
                    WebFormFieldID = webFromFieldRuleAction.WebFormFieldID,
                    WebFormFieldRuleActionID = webFromFieldRuleAction.WebFormFieldRuleActionID,
                    ActionID = webFromFieldRuleAction.ActionID,
                    ValidationCallback = webFromFieldRuleAction.ValidationCallback,
                    CreatedAt = webFromFieldRuleAction.CreatedAt,
                    CreatedUser = webFromFieldRuleAction.CreatedUser,
                    UpdatedAt = webFromFieldRuleAction.UpdatedAt,
                    UpdatedUser = webFromFieldRuleAction.UpdatedUser
                }).ToList();
            }
            catch (Exception ex)
            {
                // The log records the method path, stack trace and message with a fixed user of
                // System before the exception is rethrown to the caller.
                ErrorLogHandling errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "WebFormFieldRuleActionRepository/GetWebFormFieldRuleActionByWebFormFieldID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetWebFormFieldRuleActionByWebFormFieldID");
                throw ex;
            }
            return resultSet;
        }

        public WebFormFieldRuleActionModel GetWebFormFieldRuleActionByWebFormFieldRuleActionID(int WebFormFieldRuleActionID)
        {
            
            // Stays null when no action has the given ID, because FirstOrDefault returns null for
            // an empty match.
            WebFormFieldRuleActionModel resultSet = null;
            try
            {
                resultSet = dataContext.WebFormFieldRuleActions.Where(webFromFieldRuleAction => webFromFieldRuleAction.WebFormFieldRuleActionID == WebFormFieldRuleActionID).Select(webFromFieldRuleAction => new WebFormFieldRuleActionModel
                {
                    WebFormFieldID = webFromFieldRuleAction.WebFormFieldID,
                    WebFormFieldRuleActionID = webFromFieldRuleAction.WebFormFieldRuleActionID,
                    ActionID = webFromFieldRuleAction.ActionID,
                    ValidationCallback = webFromFieldRuleAction.ValidationCallback,
                    CreatedAt = webFromFieldRuleAction.CreatedAt,
                    CreatedUser = webFromFieldRuleAction.CreatedUser,
                    UpdatedAt = webFromFieldRuleAction.UpdatedAt,
                    UpdatedUser = webFromFieldRuleAction.UpdatedUser
                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "WebFormFieldRuleActionRepository/GetWebFormFieldRuleActionByWebFormFieldRuleActionID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetWebFormFieldRuleActionByWebFormFieldRuleActionID");
                throw ex;
            }
            return resultSet;
        }

        /// <summary>
        /// Returns the action's ID as it stands on the entity after AddNew, which is whatever the
        /// model carried unless the insert assigns a new key.
        /// </summary>
        public int AddNewWebFormFieldRuleAction(WebFormFieldRuleActionModel webFormFieldRuleActionModel)
        {

            try
            {

                WebFormFieldRuleAction webFormFieldRuleActionObj = new WebFormFieldRuleAction();
                webFormFieldRuleActionObj.WebFormFieldRuleActionID = webFormFieldRuleActionModel.WebFormFieldRuleActionID;
                webFormFieldRuleActionObj.WebFormFieldID = webFormFieldRuleActionModel.WebFormFieldID;
                webFormFieldRuleActionObj.CreatedUser = webFormFieldRuleActionModel.CreatedUser;
                webFormFieldRuleActionObj.UpdatedUser = webFormFieldRuleActionModel.UpdatedUser;
                // Only CreatedAt is stamped on insert, using local server time; UpdatedAt is not
                // set from the model here.
                webFormFieldRuleActionObj.CreatedAt = DateTime.Now;
                webFormFieldRuleActionObj.ActionID = webFormFieldRuleActionModel.ActionID;
                webFormFieldRuleActionObj.ValidationCallback = webFormFieldRuleActionModel.ValidationCallback;
               

                // AddNew comes from the base repository, and a failed entity validation surfaces
                // as the DbEntityValidationException caught below.
                AddNew(webFormFieldRuleActionObj);

                return webFormFieldRuleActionObj.WebFormFieldRuleActionID;

            }
            catch (DbEntityValidationException dbEx)
            {
                string errorMessage = string.Empty;
                // Each entity's header line replaces the text built so far, so the logged message
                // keeps the last entity's errors; one entity with two bad properties gives a
                // header plus two property lines.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "WebFormFieldRuleActionRepository/AddNewWebFormFieldRuleAction", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "WebFormFieldRuleActionRepository/AddNewWebFormFieldRuleAction", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at AddNewWebFormFieldRuleAction");
                throw ex;
            }

        }

        /// <summary>
        /// Copies every field from the model onto the stored action and saves it. UpdatedAt is set
        /// to the current time here.
        /// </summary>
        public bool UpdateWebFormFieldRuleAction(WebFormFieldRuleActionModel webFormFieldRuleActionModel)
        {
            try
            {
                // If no stored action has this ID the result is null, the next assignment throws a
                // NullReferenceException, and the general catch logs and rethrows it.
                WebFormFieldRuleAction webFormFieldRuleActionObj = dataContext.WebFormFieldRuleActions.FirstOrDefault(ruleAction => ruleAction.WebFormFieldRuleActionID == webFormFieldRuleActionModel.WebFormFieldRuleActionID);

                webFormFieldRuleActionObj.WebFormFieldRuleActionID = webFormFieldRuleActionModel.WebFormFieldRuleActionID;
                webFormFieldRuleActionObj.WebFormFieldID = webFormFieldRuleActionModel.WebFormFieldID;
                // CreatedUser is overwritten from the model while CreatedAt keeps its stored
                // value, so callers must send the original creator to preserve it.
                webFormFieldRuleActionObj.CreatedUser = webFormFieldRuleActionModel.CreatedUser;
                webFormFieldRuleActionObj.UpdatedUser = webFormFieldRuleActionModel.UpdatedUser;
                // UpdatedAt comes from the server clock, not from the model.
                webFormFieldRuleActionObj.UpdatedAt = DateTime.Now;
                webFormFieldRuleActionObj.ActionID = webFormFieldRuleActionModel.ActionID;
                webFormFieldRuleActionObj.ValidationCallback = webFormFieldRuleActionModel.ValidationCallback;

                Update(webFormFieldRuleActionObj);

                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                string errorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "WebFormFieldRuleActionRepository/UpdateWebFormFieldRuleAction", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessage);
                // Unlike other failures, a validation error is logged and reported as false rather
                // than thrown, so callers must check the return value.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "WebFormFieldRuleActionRepository/UpdateWebFormFieldRuleAction", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateWebFormFieldRuleAction");
                throw ex;
            }
        }

        public bool DeleteWebFormFieldRuleAction(int webFormFieldRuleActionID)
        {
            try
            {
                // Rule deletion goes through the rule repository, so any cleanup
                // DeleteWebFormFieldRule performs for each rule also runs here.
                IWebFormFieldRuleRepository repo = new WebFormFieldRuleRepository();
                // A missing action is not an error: the method returns false without deleting
                // anything.
                WebFormFieldRuleAction webFormFieldRuleAction = GetBy(wf => wf.WebFormFieldRuleActionID == webFormFieldRuleActionID);
                if (webFormFieldRuleAction != null)
                {
                    // The rules are loaded into a list first, so the loop does not enumerate a
                    // live query while rows are being deleted.
                    List<WebFormFieldRule> lstWebFormFieldRule = dataContext.WebFormFieldRules.Where(w => w.WebFormFieldRuleActionID == webFormFieldRuleAction.WebFormFieldRuleActionID).ToList();
                    foreach (var webFormFieldRule in lstWebFormFieldRule)
                    {
                        repo.DeleteWebFormFieldRule(webFormFieldRule.WebFormFieldRuleID);
                    }
                    
                    
                    // The action is deleted only after every rule that references it has been
                    // removed.
                    Delete(webFormFieldRuleAction);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "WebFormFieldRuleActionRepository/DeleteWebFormFieldRuleAction", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteWebFormFieldRuleAction");
                throw ex;
            }
        }

        /// <summary>
        /// Returns true when some other action on the same field already uses the same ActionID;
        /// editing action 5 with field 3 and action 7 returns true only if, for example, action 9
        /// also has field 3 and action 7.
        /// </summary>
        public bool IsWebFormFieldRuleActionExists(int webFormFieldRuleActionID, int webFormFieldID, int actionID)
        {

            try
            {
                // Excluding the given ID keeps a record from matching itself on update; an ID no
                // row holds makes every row on the field a candidate.
                return GetifAny(wfra => wfra.WebFormFieldRuleActionID != webFormFieldRuleActionID && wfra.WebFormFieldID == webFormFieldID && wfra.ActionID == actionID);
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "WebFormFieldRuleActionRepository/IsWebFormFieldRuleActionExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is WebFormField Rule Action Exists Or Not");
                throw ex;
            }
        }
    }
}
