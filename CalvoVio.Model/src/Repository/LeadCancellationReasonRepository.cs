/*
 * Records why a lead was cancelled and, when the record belongs to a lead, also logs a matching
 * lead interaction. AddLeadCancellationReason first stores the cancellation row through the base
 * AddNew, then looks up the reason's display name and copies it onto the caller's model. It then
 * builds a LeadInteraction from the same model, clears that lead's cached interaction list and
 * saves the context. Failures are logged through ErrorLogHandling and rethrown, with validation
 * failures logged together with their property messages.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class LeadCancellationReasonRepository : BaseRepository<LeadCancellationReason, CalvoVioDBContext>, ILeadCancellationReasonRepository
    {
        /// <summary>
        /// Each repository instance creates its own CacheProvider, which is used here only to drop
        /// the per-lead interaction cache entry.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();

        public int AddLeadCancellationReason(LeadCancellationReasonModel leadCancellationReasonModel)
        {
            try
            {
                LeadCancellationReason leadCancellationReason = new LeadCancellationReason();
                leadCancellationReason.LeadCancellationReasonID = leadCancellationReasonModel.LeadCancellationReasonID;
                leadCancellationReason.CancellationComment = leadCancellationReasonModel.CancellationComment;
                leadCancellationReason.LeadID = leadCancellationReasonModel.LeadID;
                leadCancellationReason.QualityLead = leadCancellationReasonModel.QualityLead;
                leadCancellationReason.CreatedUser = leadCancellationReasonModel.CreatedUser;
                leadCancellationReason.CreatedAt = DateTime.Now;
                leadCancellationReason.UpdatedUser = leadCancellationReasonModel.UpdatedUser;
                leadCancellationReason.CancellationReasonID = leadCancellationReasonModel.CancellationReasonID;
                AddNew(leadCancellationReason);
                // The reason name is read from CancellationReasons by ID and written onto the
                // incoming model, so the caller sees it filled in after the call and the
                // interaction below can reuse it.
                leadCancellationReasonModel.CancellationReasonName = dataContext.CancellationReasons.Where(cancellationReasonobj => cancellationReasonobj.CancellationReasonID == leadCancellationReasonModel.CancellationReasonID).FirstOrDefault().CancellationReasonName;

                // Both a null and a zero LeadID skip the interaction, so only the cancellation row
                // is written. Convert.ToInt32 below is reached only with a non-zero value.
                if (leadCancellationReasonModel.LeadID != null && leadCancellationReasonModel.LeadID != 0)
                {
                    LeadInteraction leadInteraction = new LeadInteraction();
                    leadInteraction.LeadInteractionID = leadCancellationReasonModel.LeadInteractionID;
                    leadInteraction.LeadID = Convert.ToInt32(leadCancellationReasonModel.LeadID);
                    leadInteraction.Remarks = leadCancellationReasonModel.CancellationComment;
                    leadInteraction.CancellationReasonName = leadCancellationReasonModel.CancellationReasonName;
                    leadInteraction.Status = leadCancellationReasonModel.Status;
                    leadInteraction.ReminderDate = leadCancellationReasonModel.ReminderDate;
                    leadInteraction.CreatedUser = leadCancellationReasonModel.CreatedUser;
                    leadInteraction.UpdatedUser = leadCancellationReasonModel.UpdatedUser;
                    leadInteraction.CreatedAt = DateTime.Now;
                    this.dataContext.LeadInteractions.Add(leadInteraction);

                    // The key appends the lead ID, e.g. lead 42 gives GetAllLeadInteraction_42. It
                    // is removed before SaveChanges, so a failed save still leaves the entry
                    // cleared.
                    this.cacheProvider.Remove("GetAllLeadInteraction_" + leadInteraction.LeadID); //Clearing Cache

                    // This save persists the interaction added to the context above, separately
                    // from the base AddNew call for the cancellation row.
                    this.dataContext.SaveChanges();

                }
                return leadCancellationReason.LeadCancellationReasonID;


            }

            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {

                string msg = string.Empty;

                foreach (var validationErrors in ex.EntityValidationErrors)

                {

                    // msg is reset for each failing entity, so only the last entity's header and
                    // property errors are logged.
                    msg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",

                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)

                    {

                        msg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",

                        validationError.PropertyName, validationError.ErrorMessage);

                    }

                }
                ErrorLogHandling objexec = new ErrorLogHandling();

                objexec.SaveError(string.Empty, "System", "LeadCancellationReasonRepository/AddLeadCancellationReason", ex.StackTrace.ToString(), ex.Message.ToString(), msg);

                throw ex;

            }
            catch (Exception ex)
            {
                ErrorLogHandling objexec = new ErrorLogHandling();
                objexec.SaveError(string.Empty, "System", "LeadCancellationReasonRepository/AddLeadCancellationReason", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add Lead Cancellation Reason");
                throw ex;
            }
        }
    }
}
