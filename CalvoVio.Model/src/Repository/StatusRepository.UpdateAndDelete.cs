/*
 * Updates and soft-deletes rows of the Status table for the repository's partial class.
 * UpdateStatus loads the stored row by the model's Id and copies the model onto it. It then forces
 * the module flag that matches the StatusFor value passed as sid, passes the row to the base
 * Update, and, in some branches, removes named cache entries for status lists. DeleteStatus sets
 * IsDeleted only when no processing item, test action, lead, issue, questionnaire answer or quote
 * references the status. It clears the same cache entries whether or not the delete goes ahead.
 * Both methods log through ErrorLogHandling before rethrowing the exceptions they log.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.DAL.Model;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public partial class StatusRepository : BaseRepository<Status, CalvoVioDBContext>, IStatusRepository
    {
        /// <summary>
        /// Shared cache whose entries are removed by key after a status changes, so cached status
        /// lists read elsewhere are not served from before the change.
        /// </summary>
        private CacheProvider cacheProvider;

        /// <summary>
        /// Updates the status.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="statusModel">The status model.</param>
        /// <param name="IsPolicyStatus">Whether a sales status is a policy status.</param>
        /// <param name="sid">The sid.</param>
        /// <returns></returns>
        public bool UpdateStatus(int id, StatusModel statusModel, bool IsPolicyStatus, int sid)
        {
            try
            {
                // The row is found by statusModel.Id, not by the id parameter. When no row
                // matches, status is null and the first assignment in the chosen branch throws,
                // which the general catch rethrows. When sid matches no branch, the row is never
                // touched.
                var status = dataContext.Status.FirstOrDefault(s => s.Id == statusModel.Id);
                // Color is stored without the leading hash: "#FF8800" becomes "FF8800". Every '#'
                // in the string is removed, not just the first. A null color stays null and is
                // written as null.
                string color = null;
                if (statusModel.Color != null)
                {
                    color = statusModel.Color.Replace("#", "");
                }

                // sid picks the branch by comparing it to the integer values of StatusFor, and it
                // is also stored as SecurityKeyID. The category a status belongs to is therefore
                // decided by the caller's sid, not by anything in the model.
                if (sid == (int)StatusFor.ProcessingItemStatus)
                {
                    status.Id = statusModel.Id;
                    status.IsFinal = statusModel.IsFinal;
                    status.IsSuccesful = statusModel.IsSuccesful;
                    // Each nullable module flag is copied as is when it has a value and becomes
                    // false when it is null. For example, ModuleProcessing = null is stored as
                    // false, and true stays true.
                    status.ModuleProcessing = !statusModel.ModuleProcessing.HasValue ? false : statusModel.ModuleProcessing;
                    status.ModuleTestFlows = !statusModel.ModuleTestFlows.HasValue ? false : statusModel.ModuleTestFlows;
                    status.ModuleLeads = !statusModel.ModuleLeads.HasValue ? false : statusModel.ModuleLeads;
                    status.ModuleAdvisor = !statusModel.ModuleAdvisor.HasValue ? false : statusModel.ModuleAdvisor;
                    status.ModuleWebForms = !statusModel.ModuleWebForms.HasValue ? false : statusModel.ModuleWebForms;
                    status.ModuleIssueTracker = !statusModel.ModuleIssueTracker.HasValue ? false : statusModel.ModuleIssueTracker;
                    status.ModuleQuestionnaires = !statusModel.ModuleQuestionnaires.HasValue ? false : statusModel.ModuleQuestionnaires;
                    status.ModuleSales = !statusModel.ModuleSales.HasValue ? false : statusModel.ModuleSales;
                    status.ModuleSynergyPortal = !statusModel.ModuleSynergyPortal.HasValue ? false : statusModel.ModuleSynergyPortal;
                    // CreatedAt is taken from the model rather than kept from the stored row. A
                    // caller that sends a default or empty creation time overwrites the original.
                    status.CreatedAt = statusModel.CreatedAt;
                    // UpdatedAt uses local server time (DateTime.Now), not UTC, so comparisons
                    // with timestamps written in UTC elsewhere will be off by the server's offset.
                    status.UpdatedAt = DateTime.Now;
                    status.SecurityKeyID = sid;
                    status.Name = statusModel.Name;
                    status.Color = color;
                    status.IsActive = statusModel.IsActive;
                    // Every branch resets IsDeleted to false, so updating a soft-deleted status
                    // through this method brings it back.
                    status.IsDeleted = false;
                    status.IsPolicyStatus = false;//Only for Sales
                    // In this branch no cache keys are removed after Update, so any cached lists
                    // that contain this status are not refreshed here.
                    Update(status);
                }
                else if (sid == (int)StatusFor.WebFormStatus)
                {
                    status.Id = statusModel.Id;
                    status.IsFinal = statusModel.IsFinal;
                    status.IsSuccesful = statusModel.IsSuccesful;
                    status.ModuleProcessing = !statusModel.ModuleProcessing.HasValue ? false : statusModel.ModuleProcessing;
                    status.ModuleTestFlows = !statusModel.ModuleTestFlows.HasValue ? false : statusModel.ModuleTestFlows;
                    status.ModuleLeads = !statusModel.ModuleLeads.HasValue ? false : statusModel.ModuleLeads;
                    status.ModuleAdvisor = !statusModel.ModuleAdvisor.HasValue ? false : statusModel.ModuleAdvisor;
                    status.ModuleIssueTracker = !statusModel.ModuleIssueTracker.HasValue ? false : statusModel.ModuleIssueTracker;
                    status.ModuleQuestionnaires = !statusModel.ModuleQuestionnaires.HasValue ? false : statusModel.ModuleQuestionnaires;
                    status.ModuleSales = !statusModel.ModuleSales.HasValue ? false : statusModel.ModuleSales;
                    status.ModuleSynergyPortal = !statusModel.ModuleSynergyPortal.HasValue ? false : statusModel.ModuleSynergyPortal;
                    // For web form statuses, ModuleWebForms is forced to true regardless of what
                    // the model sent.
                    status.ModuleWebForms = true;//For webform
                    status.SecurityKeyID = sid;
                    status.CreatedAt = statusModel.CreatedAt;
                    status.UpdatedAt = DateTime.Now;
                    status.Name = statusModel.Name;
                    status.Color = color;
                    status.IsActive = statusModel.IsActive;
                    status.IsDeleted = false;
                    status.IsPolicyStatus = false;//Only for Sales
                    Update(status);
                }
                else if (sid == (int)StatusFor.TestFlowStatus)
                {
                    status.Id = statusModel.Id;
                    status.IsFinal = statusModel.IsFinal;
                    status.IsSuccesful = statusModel.IsSuccesful;
                    status.ModuleTestFlows = true;//For Test Flow
                    status.ModuleProcessing = !statusModel.ModuleProcessing.HasValue ? false : statusModel.ModuleProcessing;
                    status.ModuleTestFlows = !statusModel.ModuleTestFlows.HasValue ? false : statusModel.ModuleTestFlows;
                    status.ModuleLeads = !statusModel.ModuleLeads.HasValue ? false : statusModel.ModuleLeads;
                    status.ModuleAdvisor = !statusModel.ModuleAdvisor.HasValue ? false : statusModel.ModuleAdvisor;
                    status.ModuleIssueTracker = !statusModel.ModuleIssueTracker.HasValue ? false : statusModel.ModuleIssueTracker;
                    status.ModuleQuestionnaires = !statusModel.ModuleQuestionnaires.HasValue ? false : statusModel.ModuleQuestionnaires;
                    status.ModuleSales = !statusModel.ModuleSales.HasValue ? false : statusModel.ModuleSales;
                    status.ModuleSynergyPortal = !statusModel.ModuleSynergyPortal.HasValue ? false : statusModel.ModuleSynergyPortal;
                    status.CreatedAt = statusModel.CreatedAt;
                    status.SecurityKeyID = sid;
                    status.UpdatedAt = DateTime.Now;
                    status.Name = statusModel.Name;
                    status.Color = color;
                    status.IsActive = statusModel.IsActive;
                    status.IsDeleted = false;
                    status.IsPolicyStatus = false;//Only for Sales
                    Update(status);
                }
                else if (sid == (int)StatusFor.LeadStatus)
                {
                    status.Id = statusModel.Id;
                    status.IsFinal = statusModel.IsFinal;
                    status.IsSuccesful = statusModel.IsSuccesful;
                    // ModuleLeads is forced to true. Traced example: with sid equal to LeadStatus
                    // and statusModel.ModuleSales = null, the row ends with ModuleLeads = true and
                    // ModuleSales = false.
                    status.ModuleLeads = true;//For Leads
                    status.ModuleWebForms = !statusModel.ModuleWebForms.HasValue ? false : statusModel.ModuleWebForms;
                    status.ModuleProcessing = !statusModel.ModuleProcessing.HasValue ? false : statusModel.ModuleProcessing;
                    status.ModuleTestFlows = !statusModel.ModuleTestFlows.HasValue ? false : statusModel.ModuleTestFlows;
                    status.ModuleAdvisor = !statusModel.ModuleAdvisor.HasValue ? false : statusModel.ModuleAdvisor;
                    status.ModuleIssueTracker = !statusModel.ModuleIssueTracker.HasValue ? false : statusModel.ModuleIssueTracker;
                    status.ModuleQuestionnaires = !statusModel.ModuleQuestionnaires.HasValue ? false : statusModel.ModuleQuestionnaires;
                    status.ModuleSales = !statusModel.ModuleSales.HasValue ? false : statusModel.ModuleSales;
                    status.ModuleSynergyPortal = !statusModel.ModuleSynergyPortal.HasValue ? false : statusModel.ModuleSynergyPortal;
                    status.CreatedAt = statusModel.CreatedAt;
                    status.SecurityKeyID = sid;
                    status.UpdatedAt = DateTime.Now;
                    status.Name = statusModel.Name;
                    status.Color = color;
                    status.IsActive = statusModel.IsActive;
                    status.IsDeleted = false;
                    status.IsPolicyStatus = false;//Only for Sales
                    Update(status);
                    // After a lead status changes, the cached lead lists and the final-policy list
                    // are removed so their next read rebuilds them from the database.
                    cacheProvider.Remove("GetAllLeadStatusses");
                    cacheProvider.Remove("GetAllIsFinalLeadStatusses");
                    cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                    cacheProvider.Remove("GetAllNotFinalAndSuccesfulLeadStatusses");
                }
                else if (sid == (int)StatusFor.IssueTrackerStatus)
                {
                    status.Id = statusModel.Id;
                    status.IsFinal = statusModel.IsFinal;
                    status.IsSuccesful = statusModel.IsSuccesful;
                    // Unlike the other module flags, ModuleLeads is copied straight from the model
                    // here without the null-to-false mapping.
                    status.ModuleLeads = statusModel.ModuleLeads;
                    status.ModuleWebForms = !statusModel.ModuleWebForms.HasValue ? false : statusModel.ModuleWebForms;
                    status.ModuleProcessing = !statusModel.ModuleProcessing.HasValue ? false : statusModel.ModuleProcessing;
                    status.ModuleTestFlows = !statusModel.ModuleTestFlows.HasValue ? false : statusModel.ModuleTestFlows;
                    status.ModuleAdvisor = !statusModel.ModuleAdvisor.HasValue ? false : statusModel.ModuleAdvisor;
                    status.ModuleQuestionnaires = !statusModel.ModuleQuestionnaires.HasValue ? false : statusModel.ModuleQuestionnaires;
                    status.ModuleSales = !statusModel.ModuleSales.HasValue ? false : statusModel.ModuleSales;
                    status.ModuleSynergyPortal = !statusModel.ModuleSynergyPortal.HasValue ? false : statusModel.ModuleSynergyPortal;
                    // ModuleIssueTracker is set after the other flags, so it is true whatever the
                    // model holds for it.
                    status.ModuleIssueTracker = true;// For IssueTracker
                    status.CreatedAt = statusModel.CreatedAt;
                    status.SecurityKeyID = sid;
                    status.UpdatedAt = DateTime.Now;
                    status.Name = statusModel.Name;
                    status.Color = color;
                    status.IsActive = statusModel.IsActive;
                    status.IsDeleted = false;
                    status.IsPolicyStatus = false;//Only for Sales
                    Update(status);
                    // Removes the cached issue-tracker lists and the final-policy list, which is
                    // also cleared by the lead, sales and policy inception branches.
                    cacheProvider.Remove("GetAllIssueTrackerStatusses");
                    cacheProvider.Remove("GetAllIsFinalIssueTrackerStatusses");
                    cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                }
                else if (sid == (int)StatusFor.QuestionnaireStatus)
                {
                    status.Id = statusModel.Id;
                    status.IsFinal = statusModel.IsFinal;
                    status.IsSuccesful = statusModel.IsSuccesful;
                    status.ModuleLeads = statusModel.ModuleLeads;
                    status.ModuleWebForms = !statusModel.ModuleWebForms.HasValue ? false : statusModel.ModuleWebForms;
                    status.ModuleProcessing = !statusModel.ModuleProcessing.HasValue ? false : statusModel.ModuleProcessing;
                    status.ModuleTestFlows = !statusModel.ModuleTestFlows.HasValue ? false : statusModel.ModuleTestFlows;
                    status.ModuleAdvisor = !statusModel.ModuleAdvisor.HasValue ? false : statusModel.ModuleAdvisor;
                    status.ModuleIssueTracker = !statusModel.ModuleIssueTracker.HasValue ? false : statusModel.ModuleIssueTracker;
                    status.ModuleSales = !statusModel.ModuleSales.HasValue ? false : statusModel.ModuleSales;
                    status.ModuleSynergyPortal = !statusModel.ModuleSynergyPortal.HasValue ? false : statusModel.ModuleSynergyPortal;
                    // ModuleQuestionnaires is forced to true after the model's other flags are
                    // copied.
                    status.ModuleQuestionnaires = true;// For Questionnaire
                    status.CreatedAt = statusModel.CreatedAt;
                    status.SecurityKeyID = sid;
                    status.UpdatedAt = DateTime.Now;
                    status.Name = statusModel.Name;
                    status.Color = color;
                    status.IsActive = statusModel.IsActive;
                    status.IsDeleted = false;
                    status.IsPolicyStatus = false;//Only for Sales
                    Update(status);
                }
                else if (sid == (int)StatusFor.SalesStatus)
                {

                    // Sales statuses split on IsPolicyStatus. False keeps the status in the Sales
                    // module. True turns it into a policy status that is taken out of the Sales
                    // module.
                    if (IsPolicyStatus == false)
                    { 
                        status.Id = statusModel.Id;
                        status.IsFinal = statusModel.IsFinal;
                        status.IsSuccesful = statusModel.IsSuccesful;
                        status.ModuleLeads = statusModel.ModuleLeads;
                        status.ModuleWebForms = !statusModel.ModuleWebForms.HasValue ? false : statusModel.ModuleWebForms;
                        status.ModuleProcessing = !statusModel.ModuleProcessing.HasValue ? false : statusModel.ModuleProcessing;
                        status.ModuleTestFlows = !statusModel.ModuleTestFlows.HasValue ? false : statusModel.ModuleTestFlows;
                        status.ModuleAdvisor = !statusModel.ModuleAdvisor.HasValue ? false : statusModel.ModuleAdvisor;
                        status.ModuleIssueTracker = !statusModel.ModuleIssueTracker.HasValue ? false : statusModel.ModuleIssueTracker;
                        status.ModuleQuestionnaires = !statusModel.ModuleQuestionnaires.HasValue ? false : statusModel.ModuleQuestionnaires;
                        status.ModuleSynergyPortal = !statusModel.ModuleSynergyPortal.HasValue ? false : statusModel.ModuleSynergyPortal;
                        // ModuleSales is forced to true. This branch never assigns IsPolicyStatus,
                        // so the row keeps whatever value was already stored.
                        status.ModuleSales = true;//For Sales
                        status.CreatedAt = statusModel.CreatedAt;
                        status.SecurityKeyID = sid;
                        status.UpdatedAt = DateTime.Now;
                        status.Name = statusModel.Name;
                        status.Color = color;
                        status.IsActive = statusModel.IsActive;
                        status.IsDeleted = false;
                        Update(status);
                        // The sales branches and the policy inception branch all remove the same
                        // four quote, sales and policy cache entries.
                        cacheProvider.Remove("GetAllQuoteStatusses");
                        cacheProvider.Remove("GetAllNotFinalAndSuccesfulQuoteStatusses");
                        cacheProvider.Remove("GetAllIsFinalSalesStatusses");
                        cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                    }
                    else
                    {
                        status.Id = statusModel.Id;
                        status.IsFinal = statusModel.IsFinal;
                        status.IsSuccesful = statusModel.IsSuccesful;
                        status.ModuleLeads = statusModel.ModuleLeads;
                        status.ModuleWebForms = !statusModel.ModuleWebForms.HasValue ? false : statusModel.ModuleWebForms;
                        status.ModuleProcessing = !statusModel.ModuleProcessing.HasValue ? false : statusModel.ModuleProcessing;
                        status.ModuleTestFlows = !statusModel.ModuleTestFlows.HasValue ? false : statusModel.ModuleTestFlows;
                        status.ModuleAdvisor = !statusModel.ModuleAdvisor.HasValue ? false : statusModel.ModuleAdvisor;
                        status.ModuleIssueTracker = !statusModel.ModuleIssueTracker.HasValue ? false : statusModel.ModuleIssueTracker;
                        status.ModuleQuestionnaires = !statusModel.ModuleQuestionnaires.HasValue ? false : statusModel.ModuleQuestionnaires;
                        status.ModuleSynergyPortal = !statusModel.ModuleSynergyPortal.HasValue ? false : statusModel.ModuleSynergyPortal;
                        // Policy statuses are taken out of the Sales module and flagged with
                        // IsPolicyStatus = true, so they can be told apart from ordinary sales
                        // statuses that share the same sid.
                        status.ModuleSales = false;//Not for Sales
                        status.IsPolicyStatus = true;
                        status.CreatedAt = statusModel.CreatedAt;
                        status.SecurityKeyID = sid;
                        status.UpdatedAt = DateTime.Now;
                        status.Name = statusModel.Name;
                        status.Color = color;
                        status.IsActive = statusModel.IsActive;
                        status.IsDeleted = false;
                        Update(status);
                        cacheProvider.Remove("GetAllQuoteStatusses");
                        cacheProvider.Remove("GetAllNotFinalAndSuccesfulQuoteStatusses");
                        cacheProvider.Remove("GetAllIsFinalSalesStatusses");
                        cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                    }
                }
                else if (sid == (int)StatusFor.PolicyInceptionStatus)
                {
                    // Writes the same fields as the policy path of the sales branch, but it is
                    // reached by a separate sid value, which is then stored as SecurityKeyID.
                    status.Id = statusModel.Id;
                    status.IsFinal = statusModel.IsFinal;
                    status.IsSuccesful = statusModel.IsSuccesful;
                    status.ModuleLeads = statusModel.ModuleLeads;
                    status.ModuleWebForms = !statusModel.ModuleWebForms.HasValue ? false : statusModel.ModuleWebForms;
                    status.ModuleProcessing = !statusModel.ModuleProcessing.HasValue ? false : statusModel.ModuleProcessing;
                    status.ModuleTestFlows = !statusModel.ModuleTestFlows.HasValue ? false : statusModel.ModuleTestFlows;
                    status.ModuleAdvisor = !statusModel.ModuleAdvisor.HasValue ? false : statusModel.ModuleAdvisor;
                    status.ModuleIssueTracker = !statusModel.ModuleIssueTracker.HasValue ? false : statusModel.ModuleIssueTracker;
                    status.ModuleQuestionnaires = !statusModel.ModuleQuestionnaires.HasValue ? false : statusModel.ModuleQuestionnaires;
                    status.ModuleSynergyPortal = !statusModel.ModuleSynergyPortal.HasValue ? false : statusModel.ModuleSynergyPortal;
                    status.ModuleSales = false;//Not for Sales
                    status.IsPolicyStatus = true;
                    status.CreatedAt = statusModel.CreatedAt;
                    status.SecurityKeyID = sid;
                    status.UpdatedAt = DateTime.Now;
                    status.Name = statusModel.Name;
                    status.Color = color;
                    status.IsActive = statusModel.IsActive;
                    status.IsDeleted = false;
                    Update(status);
                    cacheProvider.Remove("GetAllQuoteStatusses");
                    cacheProvider.Remove("GetAllNotFinalAndSuccesfulQuoteStatusses");
                    cacheProvider.Remove("GetAllIsFinalSalesStatusses");
                    cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                }
                else if (sid == (int)StatusFor.SynergyPortal)
                {
                    status.Id = statusModel.Id;
                    status.IsFinal = statusModel.IsFinal;
                    status.IsSuccesful = statusModel.IsSuccesful;
                    status.ModuleLeads = statusModel.ModuleLeads;
                    status.ModuleWebForms = !statusModel.ModuleWebForms.HasValue ? false : statusModel.ModuleWebForms;
                    status.ModuleProcessing = !statusModel.ModuleProcessing.HasValue ? false : statusModel.ModuleProcessing;
                    status.ModuleTestFlows = !statusModel.ModuleTestFlows.HasValue ? false : statusModel.ModuleTestFlows;
                    status.ModuleAdvisor = !statusModel.ModuleAdvisor.HasValue ? false : statusModel.ModuleAdvisor;
                    status.ModuleIssueTracker = !statusModel.ModuleIssueTracker.HasValue ? false : statusModel.ModuleIssueTracker;
                    status.ModuleSales = !statusModel.ModuleSales.HasValue ? false : statusModel.ModuleSales;
                    status.ModuleQuestionnaires = !statusModel.ModuleQuestionnaires.HasValue ? false : statusModel.ModuleQuestionnaires;
                    status.CreatedAt = statusModel.CreatedAt;
                    status.SecurityKeyID = sid;
                    status.UpdatedAt = DateTime.Now;
                    status.Name = statusModel.Name;
                    status.Color = color;
                    status.IsActive = statusModel.IsActive;
                    status.IsDeleted = false;
                    status.IsPolicyStatus = false;//Only for Sales
                    // ModuleSynergyPortal is assigned last, so it is true no matter what the model
                    // held. The model's ModuleSynergyPortal value is never copied in this branch.
                    status.ModuleSynergyPortal = true; //For Synergy Portal
                    Update(status);
                }
                // Returns true whenever no exception occurs, including when sid matched none of
                // the branches and nothing was changed.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // Builds a readable message from the entity validation errors: a header naming the
                // entity type and state, then one line per failing property and its error message.
                string exceptionMsg = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    // The header is assigned with =, not appended, so when several entities fail,
                    // only the last entity's header and property lines reach the log.
                    exceptionMsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        exceptionMsg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                // Logs with an empty first argument and "System" as the second, tags the entry
                // with the repository and method name, and passes the stack trace, the exception
                // message and the built validation text.
                ErrorLogHandling objErrorhandle = new ErrorLogHandling();
                objErrorhandle.SaveError("", "System", "StatusRepository/UpdateStatus", e.StackTrace.ToString(), e.Message.ToString(), exceptionMsg);

                // After logging, the validation exception is rethrown so the caller still sees the
                // failure.
                throw e;
            }
            catch (Exception exception)
            {
                // Any other exception is rethrown without logging here.
                throw exception;
            }

        }

        /// <summary>
        /// Deletes the by identifier.
        /// </summary>
        /// <param name="statusId">The status identifier.</param>
        public bool DeleteStatus(int statusId)
        {
            try
            {
                // GetBy is used as returning a single entity or null, since its result is used
                // directly for its Id and flags.
                var statusses = GetBy(wf => wf.Id == statusId);
                // When no status has this Id, nothing is checked or changed, and the method still
                // returns true.
                if (statusses != null)
                {
                    // Each query only tests whether at least one row in a dependent table refers
                    // to the status. FirstOrDefault stops at the first match, and the fetched row
                    // itself is not used beyond the null check.
                    ProcessingItem processingItem = dataContext.ProcessingItems.Where(p => p.StatusId == statusses.Id).FirstOrDefault();
                    TestAction testAction = dataContext.TestActions.Where(t => t.Status == statusses.Id).FirstOrDefault();
                    Lead lead = dataContext.Leads.Where(l => l.LeadStatus == statusses.Id).FirstOrDefault();
                    Issue issue = dataContext.Issues.Where(i => i.StatusID == statusses.Id).FirstOrDefault();
                    QuestionnaireAnswer QuestionnaireAnswer = dataContext.QuestionnaireAnswers.Where(i => i.StatusId == statusses.Id).FirstOrDefault();
                    Quote quote = dataContext.Quotes.Where(q => q.StatusID == statusses.Id).FirstOrDefault();
                    // Deletion goes ahead only when all six lookups come back empty. A status
                    // still in use by any of them is left as it is.
                    if (processingItem == null && testAction == null && lead == null && issue == null && QuestionnaireAnswer == null && quote == null)
                    {
                        // This is a soft delete: the row stays in the table with IsDeleted = true.
                        // UpdateStatus sets IsDeleted back to false if the status is later edited.
                        statusses.IsDeleted = true;
                        Update(statusses);
                        // These nine cache entries cover the lead, quote, sales, policy and
                        // issue-tracker lists. They are removed here no matter which module the
                        // status belonged to.
                        cacheProvider.Remove("GetAllLeadStatusses");
                        cacheProvider.Remove("GetAllIsFinalLeadStatusses");
                        cacheProvider.Remove("GetAllNotFinalAndSuccesfulLeadStatusses");
                        cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                        cacheProvider.Remove("GetAllQuoteStatusses");
                        cacheProvider.Remove("GetAllNotFinalAndSuccesfulQuoteStatusses");
                        cacheProvider.Remove("GetAllIsFinalSalesStatusses");
                        cacheProvider.Remove("GetAllIssueTrackerStatusses");
                        cacheProvider.Remove("GetAllIsFinalIssueTrackerStatusses");
                    }
                    else
                    {
                        // The same nine cache entries are removed even though the delete was
                        // refused, so cached lists are rebuilt on their next read in this case
                        // too.
                        cacheProvider.Remove("GetAllLeadStatusses");
                        cacheProvider.Remove("GetAllIsFinalLeadStatusses");
                        cacheProvider.Remove("GetAllNotFinalAndSuccesfulLeadStatusses");
                        cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                        cacheProvider.Remove("GetAllQuoteStatusses");
                        cacheProvider.Remove("GetAllNotFinalAndSuccesfulQuoteStatusses");
                        cacheProvider.Remove("GetAllIsFinalSalesStatusses");
                        cacheProvider.Remove("GetAllIssueTrackerStatusses");
                        cacheProvider.Remove("GetAllIsFinalIssueTrackerStatusses");
                        // A false result tells the caller that the status is still referenced and
                        // was not deleted.
                        return false;
                    }

                }
                // This line is reached after a successful soft delete and also when no status with
                // the given Id exists.
                return true;
            }
            catch (Exception e)
            {

                // Every failure in DeleteStatus is logged with a fixed detail text before it is
                // rethrown, unlike UpdateStatus, which logs only entity validation failures.
                ErrorLogHandling objErrorhandle = new ErrorLogHandling();
                objErrorhandle.SaveError("", "System", "StatusRepository/DeleteStatus", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Delete Status");
                throw e;
            }
        }
    }
}
