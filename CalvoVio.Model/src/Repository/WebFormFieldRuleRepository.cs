/*
 * Reads, adds, updates, deletes and checks for duplicate web form field rules in the
 * WebFormFieldRules set of CalvoVioDBContext, moving data between the WebFormFieldRule entity and
 * WebFormFieldRuleModel. The two lookup methods project rows straight from dataContext into
 * models. The write methods build or load an entity, copy the model's fields onto it, and pass it
 * to the base repository's AddNew, Update or Delete. Each method catches failures and logs them
 * through ErrorLogHandling.SaveError, tagged with the class and method name. Most then rethrow,
 * but UpdateWebFormFieldRule returns false on entity validation errors.
 */
using CalvoVio.ErrorHanddling;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// class for web form repository functions
    /// </summary>
    public class WebFormFieldRuleRepository : BaseRepository<WebFormFieldRule, CalvoVioDBContext>, IWebFormFieldRuleRepository
    {
        /// <summary>
        /// Get web form fild rule by webFormFieldRuleActionID
        /// </summary>
        /// <param name="webFormFieldRuleActionID"></param>
        /// <returns></returns>
        public IList<WebFormFieldRuleModel> GetWebFormFieldRuleByWebFormFieldRuleActionID(int webFormFieldRuleActionID)
        {
            try
            {
                // The projection runs as one query when ToList executes inside the try, so
                // database errors reach the catch below. If no rule has the given action ID, the
                // result is an empty list, not null.
                var resultFormFieldRules = (from webFromFieldRule in dataContext.WebFormFieldRules
                                            where webFromFieldRule.WebFormFieldRuleActionID == webFormFieldRuleActionID
                                            select new WebFormFieldRuleModel()
                                            {
                                                WebFormFieldID = webFromFieldRule.WebFormFieldID,
                                                WebFormFieldRuleActionID = webFromFieldRule.WebFormFieldRuleActionID,
                                                WebFormFieldRuleID = webFromFieldRule.WebFormFieldRuleID,
                                                ValidationTypeID = webFromFieldRule.ValidationTypeID,
                                                ValidationValue = webFromFieldRule.ValidationValue,
                                                Label = (from w in this.dataContext.WebFormFields where w.WebFormFieldID == webFromFieldRule.WebFormFieldID select w.Label).FirstOrDefault(),
                                                WebFormFieldTypeID = webFromFieldRule.WebFormFieldTypeID,
                                                CreatedAt = webFromFieldRule.CreatedAt,
                                                CreatedUser = webFromFieldRule.CreatedUser,
                                                UpdatedAt = webFromFieldRule.UpdatedAt,
                                                UpdatedUser = webFromFieldRule.UpdatedUser,
                                            }).ToList();
                return resultFormFieldRules;
            }
            catch (Exception exc)
            {
                // The log entry records the stack trace and message under the user "System", with
                // an empty first argument. The exception is then thrown again so the caller still
                // sees the failure.
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "WebFormFieldRuleRepository/GetWebFormFieldRuleByWebFormFieldRuleActionID", exc.StackTrace.ToString(), exc.Message.ToString(), "Error generating at GetWebFormFieldRuleByWebFormFieldRuleActionID");
                throw exc;
            }
        }        

        /// <summary>
        /// Add New Web Form Field Rule
        /// </summary>
        /// <param name="webFormFieldRuleModel"></param>
        /// <returns></returns>
        public int AddNewWebFormFieldRule(WebFormFieldRuleModel webFormFieldRuleModel)
        {
            try
            {
                // The entity is built from scratch, so only the properties copied below are set.
                // UpdatedAt is left unset on a new rule.
                WebFormFieldRule webFormFieldRule = new WebFormFieldRule();
                webFormFieldRule.WebFormFieldRuleID = webFormFieldRuleModel.WebFormFieldRuleID;
                webFormFieldRule.WebFormFieldRuleActionID = webFormFieldRuleModel.WebFormFieldRuleActionID;
                webFormFieldRule.WebFormFieldID = webFormFieldRuleModel.WebFormFieldID;
                webFormFieldRule.CreatedUser = webFormFieldRuleModel.CreatedUser;
                webFormFieldRule.UpdatedUser = webFormFieldRuleModel.UpdatedUser;
                // CreatedAt is stamped with the server's local time, and any CreatedAt on the
                // incoming model is ignored.
                webFormFieldRule.CreatedAt = DateTime.Now;

                webFormFieldRule.ValidationTypeID = webFormFieldRuleModel.ValidationTypeID;
                webFormFieldRule.ValidationValue = webFormFieldRuleModel.ValidationValue;
                webFormFieldRule.WebFormFieldTypeID = webFormFieldRuleModel.WebFormFieldTypeID;
                AddNew(webFormFieldRule);
                // The ID is read from the entity after AddNew. Any key value assigned during
                // AddNew is what the caller receives, otherwise it is the model's own
                // WebFormFieldRuleID.
                return webFormFieldRule.WebFormFieldRuleID;
            }
            catch (DbEntityValidationException exc)
            {
                // This builds readable text from the validation result for the log. For one entity
                // with two failing properties, it gives a header line followed by two "- Property"
                // lines.
                string validationErrors = string.Empty;
                foreach (var eve in exc.EntityValidationErrors)
                {
                    // Plain assignment replaces the text built so far for each entity. With
                    // several failing entities, only the last entity's header and errors are
                    // logged.
                    validationErrors = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        validationErrors += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "WebFormFieldRuleRepository/AddNewWebFormFieldRule", exc.StackTrace.ToString(), exc.Message.ToString(), validationErrors);
                // A validation failure on insert is logged with the detailed text and then
                // rethrown, unlike the update path.
                throw exc;
            }
            catch (Exception exc)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "WebFormFieldRuleRepository/AddNewWebFormFieldRule", exc.StackTrace.ToString(), exc.Message.ToString(), "Error generating at AddNewWebFormFieldRule");
                throw exc;
            }
        }

        /// <summary>
        /// Update Web Form Field RuleS
        /// </summary>
        /// <param name="webFormFieldRuleModel"></param>
        /// <returns></returns>
        public bool UpdateWebFormFieldRule(WebFormFieldRuleModel webFormFieldRuleModel)
        {
            try
            {
                // If no rule has the model's WebFormFieldRuleID, this returns null. The next
                // assignment then throws a NullReferenceException, which the general catch logs
                // and rethrows.
                WebFormFieldRule webFormFieldRule = dataContext.WebFormFieldRules.FirstOrDefault(webFormFieldRuleObj => webFormFieldRuleObj.WebFormFieldRuleID == webFormFieldRuleModel.WebFormFieldRuleID);
                // The ID is reassigned the same value it was just found by, so the key does not
                // change.
                webFormFieldRule.WebFormFieldRuleID = webFormFieldRuleModel.WebFormFieldRuleID;
                webFormFieldRule.WebFormFieldRuleActionID = webFormFieldRuleModel.WebFormFieldRuleActionID;
                webFormFieldRule.WebFormFieldID = webFormFieldRuleModel.WebFormFieldID;
                webFormFieldRule.CreatedUser = webFormFieldRuleModel.CreatedUser;
                webFormFieldRule.UpdatedUser = webFormFieldRuleModel.UpdatedUser;
                // CreatedUser and CreatedAt are copied from the model instead of kept from the
                // stored row. The caller must send back the original creation values, or they are
                // overwritten.
                webFormFieldRule.CreatedAt = webFormFieldRuleModel.CreatedAt;

                webFormFieldRule.ValidationTypeID = webFormFieldRuleModel.ValidationTypeID;
                webFormFieldRule.ValidationValue = webFormFieldRuleModel.ValidationValue;
                webFormFieldRule.WebFormFieldTypeID = webFormFieldRuleModel.WebFormFieldTypeID;
                // UpdatedAt is always stamped with the server's local time, whatever the model
                // carries.
                webFormFieldRule.UpdatedAt = DateTime.Now;
                Update(webFormFieldRule);
                return true;
            }
            catch (DbEntityValidationException exc)
            {
                // This builds the same validation text as the insert path. As there, each entity's
                // header replaces earlier text.
                string validationErrors = string.Empty;
                foreach (var eve in exc.EntityValidationErrors)
                {
                    validationErrors = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        validationErrors += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                                   ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "WebFormFieldRuleRepository/UpdateWebFormFieldRule", exc.StackTrace.ToString(), exc.Message.ToString(), validationErrors);
                // Validation failures are logged and reported as false rather than thrown. Callers
                // must check the return value to tell a rejected update from a successful one.
                return false;
            }
            catch (Exception exc)
            {
                // Any other failure, including the missing-row case above, is logged and rethrown.
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "WebFormFieldRuleRepository/UpdateWebFormFieldRule", exc.StackTrace.ToString(), exc.Message.ToString(), "Error generating at UpdateWebFormFieldRule");
                throw exc;
            }
        }

        /// <summary>
        /// delete web form field rule
        /// </summary>
        /// <param name="webFormFieldRuleActionID"></param>
        /// <returns></returns>
        public bool DeleteWebFormFieldRule(int webFormFieldRuleActionID)
        {
            try
            {
                // The argument is compared with WebFormFieldRuleID, so it is a rule's own ID that
                // selects the row to delete.
                var webFormFieldRule = this.GetBy(wf => wf.WebFormFieldRuleID == webFormFieldRuleActionID);
                if (webFormFieldRule != null)
                {
                    // Deletion goes through the base repository. True means a matching row was
                    // found and passed to Delete.
                    this.Delete(webFormFieldRule);
                    return true;
                }
                else
                {
                    // False means no rule had that ID, and nothing was changed.
                    return false;
                }
            }
            catch (Exception exc)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "WebFormFieldRuleRepository/DeleteWebFormFieldRule", exc.StackTrace.ToString(), exc.Message.ToString(), "Error generating at DeleteWebFormFieldRule");
                throw exc;
            }
        }
        /// <summary>
        /// Get Web Form Field Rule By WebFormFieldRuleID
        /// </summary>
        /// <param name="webFormFieldRuleID"></param>
        /// <returns></returns>
        public WebFormFieldRuleModel GetWebFormFieldRuleByWebFormFieldRuleID(int webFormFieldRuleID)
        {
            try
            {
                // This is the same projection as the list lookup but without the Label subquery,
                // so Label stays at its default on the returned model.
                var resultFormFieldRules = (from webFromFieldRule in dataContext.WebFormFieldRules
                                            where webFromFieldRule.WebFormFieldRuleID == webFormFieldRuleID
                                            select new WebFormFieldRuleModel()
                                            {
                                                WebFormFieldID = webFromFieldRule.WebFormFieldID,
                                                WebFormFieldRuleActionID = webFromFieldRule.WebFormFieldRuleActionID,
                                                WebFormFieldRuleID = webFromFieldRule.WebFormFieldRuleID,
                                                ValidationTypeID = webFromFieldRule.ValidationTypeID,
                                                ValidationValue = webFromFieldRule.ValidationValue,
                                                WebFormFieldTypeID = webFromFieldRule.WebFormFieldTypeID,
                                                CreatedAt = webFromFieldRule.CreatedAt,
                                                CreatedUser = webFromFieldRule.CreatedUser,
                                                UpdatedAt = webFromFieldRule.UpdatedAt,
                                                UpdatedUser = webFromFieldRule.UpdatedUser,
                                            }).FirstOrDefault();
                // FirstOrDefault gives null when no rule has the ID, so callers must check for
                // null before using the model.
                return resultFormFieldRules;
            }
            catch (Exception exc)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "WebFormFieldRuleRepository/GetWebFormFieldRuleByWebFormFieldRuleID", exc.StackTrace.ToString(), exc.Message.ToString(), "Error generating at GetWebFormFieldRuleByWebFormFieldRuleID");
                throw exc;
            }
        }

        /// <summary>
        /// Is Web Form Field Rule Exists Or Not
        /// </summary>
        /// <param name="webFormFieldRuleActionID"></param>
        /// <param name="webFormFieldID"></param>
        /// <param name="validationTypeID"></param>
        /// <param name="webFormFieldRuleID"></param>
        /// <param name="webFormFieldTypeID"></param>
        /// <returns></returns>
        public bool IsWebFormFieldRuleExists(int webFormFieldRuleActionID, int webFormFieldID, int validationTypeID, int webFormFieldRuleID, int webFormFieldTypeID)
        {
            try
            {
                // True means some other rule, one with a different WebFormFieldRuleID, already has
                // the same field type, action, field and validation type. When editing rule 5,
                // passing 5 leaves the rule itself out, so saving it unchanged returns false. When
                // checking a new rule, pass an ID that no stored rule uses. ValidationValue is not
                // compared, so two rules that differ only in that value still count as duplicates.
                return this.GetifAny(wfra => wfra.WebFormFieldRuleID != webFormFieldRuleID
                 && wfra.WebFormFieldTypeID == webFormFieldTypeID
                 && wfra.WebFormFieldRuleActionID == webFormFieldRuleActionID
                 && wfra.WebFormFieldID == webFormFieldID
                 && wfra.ValidationTypeID == validationTypeID);
            }
            catch (Exception exc)
            {
                // Failures in the existence check are logged and rethrown instead of being
                // reported as false. A database error is therefore never mistaken for "no
                // duplicate".
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "WebFormFieldRuleRepository/IsWebFormFieldRuleExists", exc.StackTrace.ToString(), exc.Message.ToString(), "Error generating at Is WebForm Field Rule Exists Or Not");
                throw exc;
            }
        }
    }
}
