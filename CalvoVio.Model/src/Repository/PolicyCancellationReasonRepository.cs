/*
 * Records why a policy was cancelled and logs a matching policy interaction. Each method copies
 * the model onto a new PolicyCancellationReason and passes it to the base repository's AddNew. It
 * then looks up the reason's name, adds a PolicyInteraction to the shared dataContext, drops that
 * policy's cached interaction list and calls SaveChanges. The external-page variant also marks a
 * security token inactive before saving. Validation failures are logged with per-property detail,
 * other failures with a fixed message, and both are thrown again.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Linq.Expressions;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Both add methods share the base repository's dataContext, so the interaction and token
    /// changes they stage are written by their own SaveChanges calls.
    /// </summary>
    public class PolicyCancellationReasonRepository : BaseRepository<PolicyCancellationReason, CalvoVioDBContext>, IPolicyCancellationReasonRepository
    {
        /// <summary>
        /// One provider per repository instance; it is used here only to remove per-policy
        /// interaction cache entries.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();
        #region Add Policy Cancellation Reason

        /// <summary>
        /// AddPolicyCancellationReason
        /// </summary>
        /// <param name="policyCancellationReasonModel"></param>
        /// <returns></returns>
        public int AddPolicyCancellationReason(PolicyCancellationReasonModel policyCancellationReasonModel)
        {
            // Assigned only on the success path; every catch rethrows, so the return below runs
            // only after SaveChanges succeeds.
            int id;
            try
            {
                PolicyCancellationReason policyCancellationReason = new PolicyCancellationReason();
                policyCancellationReason.PolicyCancellationReasonID = policyCancellationReasonModel.PolicyCancellationReasonID;
                policyCancellationReason.CancellationComment = policyCancellationReasonModel.CancellationComment;
                policyCancellationReason.PolicyID = policyCancellationReasonModel.PolicyID;
                policyCancellationReason.QualityPolicy = policyCancellationReasonModel.QualityPolicy;
                policyCancellationReason.CreatedUser = policyCancellationReasonModel.CreatedUser;
                // Creation time comes from the server's local clock, not from the model.
                policyCancellationReason.CreatedAt = DateTime.Now;
                policyCancellationReason.UpdatedUser = policyCancellationReasonModel.UpdatedUser;
                policyCancellationReason.CancellationReasonID = policyCancellationReasonModel.CancellationReasonID;
                AddNew(policyCancellationReason);

                //Save To Policy Interactions
                policyCancellationReasonModel.CancellationReasonName = dataContext.CancellationReasons.FirstOrDefault(cancellationReasonobj => cancellationReasonobj.CancellationReasonID == policyCancellationReasonModel.CancellationReasonID).CancellationReasonName;
                PolicyInteraction policyInteraction = new PolicyInteraction();
                policyInteraction.PolicyInteractionID = policyCancellationReasonModel.PolicyInteractionID;
                policyInteraction.PolicyID = policyCancellationReasonModel.PolicyID;
                // The interaction's remarks reuse the cancellation comment, so both records carry
                // the same text.
                policyInteraction.Remarks = policyCancellationReasonModel.CancellationComment;
                policyInteraction.CancellationReasonName = policyCancellationReasonModel.CancellationReasonName;
                policyInteraction.Status = policyCancellationReasonModel.Status;
                policyInteraction.ReminderDate = policyCancellationReasonModel.ReminderDate;
                policyInteraction.CreatedUser = policyCancellationReasonModel.CreatedUser;
                policyInteraction.UpdatedUser = policyCancellationReasonModel.UpdatedUser;
                policyInteraction.CreatedAt = DateTime.Now;
                dataContext.PolicyInteractions.Add(policyInteraction);

                var policyID = policyInteraction.PolicyID;
                // For PolicyID 42 the key is "GetAllPolicyInteraction_42". The entry is removed
                // before SaveChanges, so it is already gone even if the save then fails.
                string cacheKey = "GetAllPolicyInteraction_" + policyID;
                cacheProvider.Remove(cacheKey);
                dataContext.SaveChanges();

                // Read after SaveChanges because a database-generated key is filled in by Entity
                // Framework only during the save.
                id = policyCancellationReason.PolicyCancellationReasonID;              
            }
            catch (DbEntityValidationException exc)
            {
                var errorMessages = string.Empty;
                foreach (var ent in exc.EntityValidationErrors)
                {
                    // This is an assignment, not an append, so when several entities fail only the
                    // last one's heading and property errors reach the log.
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                              ent.Entry.Entity.GetType().Name, ent.Entry.State);
                    foreach (var ve in ent.ValidationErrors)
                    {
                        // Adds one line per failing property, e.g. - Property:
                        // "CancellationComment", Error: "..." under the entity heading.
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                     ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling log = new ErrorLogHandling();
                // The user argument is empty and the source is "System". The method path
                // identifies where the failure came from, and the built message goes in the detail
                // argument.
                log.SaveError(string.Empty, "System", "PolicyCancellationReasonRepository/AddPolicyCancellationReason", exc.StackTrace.ToString(), exc.Message.ToString(), errorMessages);
                // throw exc rethrows the same exception but restarts its stack trace here; the
                // original trace was already written to the log above.
                throw exc;
            }
            catch (Exception exc)
            {
                // Catches any other failure, including the null reason lookup, and logs it with a
                // fixed description instead of entity details.
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError(string.Empty, "System", "PolicyCancellationReasonRepository/AddPolicyCancellationReason", exc.StackTrace.ToString(), exc.Message.ToString(), "Error generating at Add Policy Cancellation Reason");
                throw exc;
            }

            return id;
        }

        /// <summary>
        /// Same steps as AddPolicyCancellationReason, plus deactivating the security token whose
        /// KeyValue equals policyVersionID.
        /// </summary>
        public int AddExternalPagePolicyCancellationReason(PolicyCancellationReasonModel policyCancellationReasonModel, int policyVersionID )
        {
            int id;
            try
            {
                PolicyCancellationReason policyCancellationReason = new PolicyCancellationReason();
                policyCancellationReason.PolicyCancellationReasonID = policyCancellationReasonModel.PolicyCancellationReasonID;
                policyCancellationReason.CancellationComment = policyCancellationReasonModel.CancellationComment;
                policyCancellationReason.PolicyID = policyCancellationReasonModel.PolicyID;
                policyCancellationReason.QualityPolicy = policyCancellationReasonModel.QualityPolicy;
                policyCancellationReason.CreatedUser = policyCancellationReasonModel.CreatedUser;
                policyCancellationReason.CreatedAt = DateTime.Now;
                policyCancellationReason.UpdatedUser = policyCancellationReasonModel.UpdatedUser;
                policyCancellationReason.CancellationReasonID = policyCancellationReasonModel.CancellationReasonID;
                AddNew(policyCancellationReason);

                //Save To Policy Interactions
                policyCancellationReasonModel.CancellationReasonName = dataContext.CancellationReasons.FirstOrDefault(cancellationReasonobj => cancellationReasonobj.CancellationReasonID == policyCancellationReasonModel.CancellationReasonID).CancellationReasonName;
                PolicyInteraction policyInteraction = new PolicyInteraction();
                policyInteraction.PolicyInteractionID = policyCancellationReasonModel.PolicyInteractionID;
                policyInteraction.PolicyID = policyCancellationReasonModel.PolicyID;
                policyInteraction.Remarks = policyCancellationReasonModel.CancellationComment;
                policyInteraction.CancellationReasonName = policyCancellationReasonModel.CancellationReasonName;
                policyInteraction.Status = policyCancellationReasonModel.Status;
                policyInteraction.ReminderDate = policyCancellationReasonModel.ReminderDate;
                policyInteraction.CreatedUser = policyCancellationReasonModel.CreatedUser;
                policyInteraction.UpdatedUser = policyCancellationReasonModel.UpdatedUser;
                policyInteraction.CreatedAt = DateTime.Now;
                dataContext.PolicyInteractions.Add(policyInteraction);

                var policyID = policyInteraction.PolicyID;
                string cacheKey = "GetAllPolicyInteraction_" + policyID;
                cacheProvider.Remove(cacheKey);

                //code for inactivating the old security token as it is used.
                var newquoteversionID = Convert.ToString(policyVersionID);

                // The token is matched on its string KeyValue, so version 1057 is compared as
                // "1057".
                var updateSecurityToken = dataContext.SecurityTokens.Where(c => c.KeyValue == newquoteversionID).FirstOrDefault();
                // If no token matches, this line throws NullReferenceException before SaveChanges,
                // so the interaction and the token change staged here are not saved.
                updateSecurityToken.IsActive = false;

                // A single SaveChanges call writes the staged interaction and the token
                // deactivation together.
                dataContext.SaveChanges();

                id = policyCancellationReason.PolicyCancellationReasonID;
            }
            catch (DbEntityValidationException exc)
            {
                var errorMessages = string.Empty;
                foreach (var ent in exc.EntityValidationErrors)
                {
                    // As in the other method, each entity overwrites the message, so only the last
                    // entity's errors survive.
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                              ent.Entry.Entity.GetType().Name, ent.Entry.State);
                    foreach (var ve in ent.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                     ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError(string.Empty, "System", "PolicyCancellationReasonRepository/AddExternalPagePolicyCancellationReason", exc.StackTrace.ToString(), exc.Message.ToString(), errorMessages);
                throw exc;
            }
            catch (Exception exc)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                // The source string names this method, so log entries show which entry point
                // failed.
                log.SaveError(string.Empty, "System", "PolicyCancellationReasonRepository/AddExternalPagePolicyCancellationReason", exc.StackTrace.ToString(), exc.Message.ToString(), "Error generating at Add External Page Policy Cancellation Reason");
                throw exc;
            }

            // Reached only when no exception was raised, so id always holds the saved reason's
            // key.
            return id;
        }

        #endregion Add Policy Cancellation Reason
    }
}
