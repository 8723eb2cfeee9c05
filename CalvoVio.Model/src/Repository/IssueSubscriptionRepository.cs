/*
 * Reads and writes issue subscription rows through dataContext and the inherited AddNew, Update,
 * Delete and GetBy helpers. It maps entities to IssueSubscriptionModel objects for callers. The
 * two lookups filter by issue or by issue preset and return lists with the newest first. The add,
 * update and delete methods copy model fields onto an entity, or find one by ID, before handing it
 * to the base class. AssignLoginUserToSubscription subscribes the session user to an issue only
 * when that user has a project assignment for the given project. Each method logs a failure
 * through ErrorLogHandling under its own "IssueSubscriptionRepository/<method>" tag and then
 * rethrows, except that a validation failure in UpdateIssueSubscription is reported as false.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Helper;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Gets dataContext and the entity helpers from BaseRepository, typed to IssueSubscription and
    /// CalvoVioDBContext, and fulfils IIssueSubscriptionRepository.
    /// </summary>
    public class IssueSubscriptionRepository : BaseRepository<IssueSubscription, DAL.CalvoVioDBContext>, IIssueSubscriptionRepository
    {

        /// <summary>
        /// Get the subscribers against the issue
        /// </summary>
        /// <returns>Acceptable Data Type List IssueSubscriptionModel</returns>
        public IList<IssueSubscriptionModel> GetSubscripitionByIssueId(int issueID)
        {
            // Declared outside the try so it can be returned after the query succeeds.
            List<IssueSubscriptionModel> issueSubscriptionModelList;
            try
            {


                // The filter, projection and descending CreatedAt sort form one query, and ToList
                // runs it inside the try, so a database failure is logged here. An issue with no
                // subscribers yields an empty list, not null. For rows created at 10:00 and 11:00,
                // the 11:00 row comes first.
                issueSubscriptionModelList = dataContext.IssueSubscriptions.Where(i => i.IssueID == issueID)
                       .Select(i => new IssueSubscriptionModel
                       {
                           IssueSubscriptionID = i.IssueSubscriptionID,
                           SubscribedUserID = i.SubscribedUserID,
                           IssueID = i.IssueID,
                           IssuePresetID = i.IssuePresetID,
                           CreatedAt = i.CreatedAt,
                           CreatedUser = i.CreatedUser,
                           UpdatedAt = i.UpdatedAt,
                           UpdatedUser = i.UpdatedUser
                       })
                       .OrderByDescending(ic => ic.CreatedAt).ToList();
            }
            catch (Exception ex)
            {
                // Logs with an empty first argument, "System" as the user label, the stack trace,
                // the message and a fixed description, then rethrows so the caller still sees the
                // failure.
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("",
                    "System",
                    "IssueSubscriptionRepository/GetSubscripitionByIssueId",
                    ex.StackTrace.ToString(),
                    ex.Message.ToString(),
                    "Error generating at GetSubscripitionByIssueId");
                throw ex;
            }
            return issueSubscriptionModelList;
        }

        /// <summary>
        /// Add new issue subscriber
        /// </summary>
        /// <returns>Accepetable Data type int issueSubscriptionModel.IssueSubscriptionId</returns>
        public int AddNewIssueSubscription(IssueSubscriptionModel issueSubscriptionModel)
        {
            try
            {
                // A fresh entity is built instead of attaching the model. CreatedUser and
                // CreatedAt come from the session and the clock, not from the model, and UpdatedAt
                // is not set here.
                var issueSubscriptionEntity = new IssueSubscription();
                issueSubscriptionEntity.IssueID = issueSubscriptionModel.IssueID;
                issueSubscriptionEntity.IssueSubscriptionID = issueSubscriptionModel.IssueSubscriptionID;
                issueSubscriptionEntity.SubscribedUserID = issueSubscriptionModel.SubscribedUserID;
                issueSubscriptionEntity.IssuePresetID = issueSubscriptionModel.IssuePresetID;
                issueSubscriptionEntity.CreatedUser = SessionHelper.UserID;
                issueSubscriptionEntity.CreatedAt = DateTime.Now;
                issueSubscriptionEntity.UpdatedUser = issueSubscriptionModel.UpdatedUser;
                AddNew(issueSubscriptionEntity);

                // Returns the ID the entity holds once AddNew returns; on entry that is the value
                // copied from the model.
                return issueSubscriptionEntity.IssueSubscriptionID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // Builds a readable message from the EF validation results. For an entity in state
                // Added with one failing property, the text is a header naming the type and state,
                // then one line of the form - Property: "X", Error: "Y" for each error.
                string message = string.Empty;
                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        message = message + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                // The composed validation text takes the place of the fixed description used in
                // the general catch, and the exception is still rethrown.
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("",
                    "System",
                    "IssueSubscriptionRepository/AddNewIssueSubscription",
                    ex.StackTrace.ToString(),
                    ex.Message.ToString(),
                    message);
                throw ex;
            }
            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("",
                    "System",
                    "IssueSubscriptionRepository/AddNewIssueSubscription",
                    ex.StackTrace.ToString(),
                    ex.Message.ToString(),
                    "Error generating at AddNewIssueSubscription");
                throw ex;
            }
        }

        /// <summary>
        /// Update an issue subscriber
        /// </summary>
        /// <returns>Accepetable Data Type bool</returns>
        public bool UpdateIssueSubscription(IssueSubscriptionModel issueSubscriptionModel)
        {
            try
            {
                // This lookup uses the model's IssueSubscriptionID. Every field below is then
                // overwritten from the model, except CreatedAt, which is kept, and UpdatedAt,
                // which is set to the current time.
                var issueSubscriptionEntity = dataContext.IssueSubscriptions.FirstOrDefault(issueSubscriptionObj => issueSubscriptionObj.IssueSubscriptionID == issueSubscriptionModel.IssueSubscriptionID);

                // If no row matches the ID, issueSubscriptionEntity is null and this first
                // assignment throws; the general catch below logs and rethrows that exception.
                issueSubscriptionEntity.IssueID = issueSubscriptionModel.IssueID;
                issueSubscriptionEntity.IssuePresetID = issueSubscriptionModel.IssuePresetID;
                issueSubscriptionEntity.IssueSubscriptionID = issueSubscriptionModel.IssueSubscriptionID;
                issueSubscriptionEntity.SubscribedUserID = issueSubscriptionModel.SubscribedUserID;
                // CreatedUser is taken from the model here, while AddNewIssueSubscription takes it
                // from the session, so a caller must pass the original creator or the stored value
                // is replaced.
                issueSubscriptionEntity.CreatedUser = issueSubscriptionModel.CreatedUser;
                issueSubscriptionEntity.UpdatedAt = DateTime.Now;
                issueSubscriptionEntity.UpdatedUser = issueSubscriptionModel.UpdatedUser;

                //Update date to database
                Update(issueSubscriptionEntity);

                // True only means that the assignments and Update returned without throwing.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                string message = string.Empty;
                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        message = message + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("",
                    "System",
                    "IssueSubscriptionRepository/UpdateIssueSubscription",
                    ex.StackTrace.ToString(),
                    ex.Message.ToString(),
                    message);
                // Unlike the add method, a validation failure here is logged and turned into false
                // instead of being rethrown, so callers must check the return value.
                return false;
            }
            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("",
                    "System",
                    "IssueSubscriptionRepository/UpdateIssueSubscription",
                    ex.StackTrace.ToString(),
                    ex.Message.ToString(),
                    "Error generating at UpdateIssueSubscription");
                throw ex;
            }
        }

        /// <summary>
        /// Delete an issue subscriber
        /// </summary>
        /// <returns>Acceptable Data Type bool</returns>
        public bool DeleteIssueSubscription(int issueSubscriptionID)
        {
            try
            {
                // GetBy gets a predicate on the primary key, and the null check below treats a
                // null result as no matching row.
                var issueSubscription = this.GetBy(wf => wf.IssueSubscriptionID == issueSubscriptionID);

                if (issueSubscription != null)
                {
                    Delete(issueSubscription);

                    return true;
                }
                // An unknown ID is not treated as an error: nothing is deleted and false is
                // returned.
                return false;
            }
            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("",
                    "System",
                    "IssueSubscriptionRepository/DeleteIssueSubscription",
                    ex.StackTrace.ToString(),
                    ex.Message.ToString(),
                    "Error generating at DeleteIssueSubscription");
                throw ex;
            }
        }

        /// <summary>
        /// Get all subscriber by issue preset Id
        /// </summary>
        /// <returns>Acceptable Data Type List IssueSubscriptionModel</returns>
        public IList<IssueSubscriptionModel> GetSubscripitionByIssuePresetId(int issuePresetId)
        {
            List<IssueSubscriptionModel> issueSubscriptionModelList;
            try
            {
                // Same shape as the issue lookup but keyed on IssuePresetID. Results come newest
                // first, and the list is empty when no subscription uses the preset.
                issueSubscriptionModelList = dataContext.IssueSubscriptions.Where(i => i.IssuePresetID == issuePresetId)
                       .Select(i => new IssueSubscriptionModel
                       {
                           IssueSubscriptionID = i.IssueSubscriptionID,
                           SubscribedUserID = i.SubscribedUserID,
                           IssueID = i.IssueID,
                           IssuePresetID = i.IssuePresetID,
                           CreatedAt = i.CreatedAt,
                           CreatedUser = i.CreatedUser,
                           UpdatedAt = i.UpdatedAt,
                           UpdatedUser = i.UpdatedUser,
                       })
                       .OrderByDescending(ic => ic.CreatedAt).ToList();
            }
            catch (Exception ex)
            {
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("",
                    "System",
                    "IssueSubscriptionRepository/GetSubscripitionByIssuePresetId",
                    ex.StackTrace.ToString(),
                    ex.Message.ToString(),
                    "Error generating at GetSubscripitionByIssuePresetId");
                throw ex;
            }
            return issueSubscriptionModelList;
        }

        /// <summary>
        /// Save when new issue created
        /// </summary>
        public bool AssignLoginUserToSubscription(int issueId,int projectId)
        {
            try
            {
                // Stays false unless a matching project assignment is found below.
                bool flagResult = false;
                // Requires the session user to hold an assignment for projectId. FirstOrDefault
                // returns null when there is none, so a user outside the project is not subscribed
                // and the method returns false.
                var projectAssignmentData = dataContext.ProjectAssignments.Where(pa => pa.ProjectID == projectId && pa.UserID == SessionHelper.UserID).FirstOrDefault();
                if (projectAssignmentData != null)
                { 
                    // Only SubscribedUserID and IssueID are set here; IssuePresetID, CreatedAt,
                    // CreatedUser and the update fields are left at whatever the new entity holds.
                    var subcriptionData = new IssueSubscription();
                    subcriptionData.SubscribedUserID = SessionHelper.UserID;
                    subcriptionData.IssueID = issueId;
                    this.AddNew(subcriptionData);
                    flagResult = true;
                }
                return flagResult;
            }catch(Exception ex)
            {
                // Uses the same logging pattern as the other methods, so a failed lookup or insert
                // reaches the caller after being recorded.
                var errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("",
                    "System",
                    "IssueSubscriptionRepository/AssignLoginUserToSubscription",
                    ex.StackTrace.ToString(),
                    ex.Message.ToString(),
                    "Error generating at AssignLoginUserToSubscription");
                throw ex;
            }
        }
    }
}
