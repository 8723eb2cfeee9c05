/*
 * Validation lookups for lead data arriving through a webservice, a webservice delete of a lead by
 * its ExternalReference, and two methods that rewrite a lead's relation fields. Each lookup
 * queries dataContext directly and reduces the result to an ID, a bool or a string, with 0, false
 * or null meaning "no match". DeleteLeadForWebservice first calls IsCheckDeleteLead, then loads
 * the lead, and removes it only if it has never been updated; every outcome, including exceptions,
 * comes back as a ResponseWebserviceModel. Every other public method logs its exception through
 * ErrorLogHandling.SaveError and then throws it again.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    public partial class LeadRepository : BaseRepository<Lead, CalvoVioDBContext>, ILeadRepository
    {
        public int IsRelationTypeExistInOriginRelation(string externalReference)
        {
            try
            {
                // Finds the first Relation whose ExternalReference equals the argument. The method
                // returns 0 in three cases: no such relation exists, the relation has no
                // RelationTypeID, or the setting check below fails.
                Relation relationData = dataContext.Relations.Where(u => u.ExternalReference == externalReference).FirstOrDefault();
                if (relationData != null)
                {
                    if (relationData.RelationTypeID.HasValue)
                    {
                        // Looks only at the first RelationSettings row whose OriginRelationTypeID
                        // matches the relation's type, and tests whether its KeyValue equals 35.
                        // If no row matches, FirstOrDefault gives false, so a missing setting
                        // counts the same as a setting with a different KeyValue.
                        bool IsRelationTypeExistRequired = dataContext.RelationSettings.Where(u => u.OriginRelationTypeID == relationData.RelationTypeID).Select(u => u.KeyValue == 35).FirstOrDefault();
                        if (IsRelationTypeExistRequired)
                        {
                            // On success the relation's own RelationID comes back, not its type.
                            // Callers can use the nonzero result both as a yes and as the ID to
                            // link.
                            return relationData.RelationID;
                        }
                        return 0;
                    }
                    return 0;
                }
                return 0;
            }
            catch (Exception ex)
            {
                // A new logger is built inside each catch. The call records the location and
                // exception text, and the exception then propagates to the caller.
                ErrorLogHandling logObj = new ErrorLogHandling();
                logObj.SaveError("", "System", "LeadRepository/IsRelationTypeExistInOriginRelation", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is RelationType Exist In OriginRelation");
                throw ex;
            }
        }

        /// <summary>
        /// Get InputMask from Country using countryId
        /// </summary>
        public string IsInputMaskExists(int? countryId)
        {
            try
            {
                // Projects the InputMask column only. FirstOrDefault on a string yields null when
                // no country row matches, so null covers both "no country" and "country without a
                // mask".
                string inputMask = dataContext.Countries.Where(u => u.CountryID == countryId).Select(u => u.InputMask).FirstOrDefault();
                if (inputMask != null)
                {
                    // Both branches return inputMask unchanged. The result is the stored mask, or
                    // null.
                    return inputMask;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling logObj = new ErrorLogHandling();
                logObj.SaveError("", "System", "LeadRepository/IsInputMaskExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is InputMask Exists");
                throw ex;
            }
        }
        public bool IsCountryExistsAndActive(int? countryId)
        {
            try
            {
               // The country must match the ID, have IsActive true and IsDeleted false. When no
               // row qualifies, FirstOrDefault on an int gives 0. For example, an active,
               // undeleted country 12 yields 12 and the method returns true, while an inactive one
               // yields 0 and returns false.
               int countryCode = dataContext.Countries.Where(u => u.CountryID == countryId && u.IsActive==true && u.IsDeleted==false).Select(u => u.CountryID).FirstOrDefault();
               // A stored CountryID of 0 would read as "not found", because 0 is also the empty
               // default.
               if (countryCode != 0)
               {
                   return true;
               }
               return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling logObj = new ErrorLogHandling();
                logObj.SaveError("", "System", "LeadRepository/IsCountryExistsAndActive", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Country Exists And Active");
                throw ex;
            }
        }

        // The ID of the LeadPriorities row with this ExternalReference, or null when there is none. No
        // reference matches nothing (EF's null comparison would match a priority stored without one).
        private int? GetLeadPriorityIDByExternalReference(string externalReference)
        {
            if (string.IsNullOrEmpty(externalReference))
            {
                return null;
            }
            // The cast to int? makes FirstOrDefault return null rather than 0 when no priority
            // matches. Callers can then tell "none" apart from a real ID.
            return dataContext.LeadPriorities.Where(lp => lp.ExternalReference == externalReference).Select(lp => (int?)lp.LeadPriorityID).FirstOrDefault();
        }

        public bool IsLanguageIdExistsAndActive(int? languageId)
        {
            try
            {
                // Each matching row projects to true, because its LanguageID equals languageId by
                // the filter. FirstOrDefault therefore gives true when an active language with
                // this ID exists, and false otherwise.
                bool languageIdStatus = dataContext.Languages.Where(u => u.LanguageID == languageId && u.IsActive==true).Select(u => u.LanguageID == languageId).FirstOrDefault();
                if (languageIdStatus)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling logObj = new ErrorLogHandling();
                logObj.SaveError("", "System", "LeadRepository/IsLanguageIdExistsAndActive", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is LanguageId Exists and Active");
                throw ex;
            }
        }

        public bool IsLeadSourceActionExists(int? leadSourceActionID)
        {
            try
            {
                // Loads every LeadSourceAction with this ID into memory just to count them. Any
                // count above zero means the action exists.
                List<LeadSourceAction> lstlead = dataContext.LeadSourceActions.Where(u => u.LeadSourceActionID == leadSourceActionID).ToList();
                if (lstlead.Count() > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling logObj = new ErrorLogHandling();
                logObj.SaveError("", "System", "LeadRepository/IsLeadSourceActionExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Lead Source Action Exists Or Not");
                throw ex;
            }
        }

        public bool IsLeadStatusExists(int? leadStatus)
        {
            try
            {
                // A status qualifies only if its Id matches and ModuleLeads is true. A status with
                // the same Id that is not flagged for leads returns false.
                List<Status> lstlead = dataContext.Status.Where(u => u.Id == leadStatus && u.ModuleLeads == true).ToList();
                if (lstlead.Count() > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling logObj = new ErrorLogHandling();
                logObj.SaveError("", "System", "LeadRepository/IsLeadStatusExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Lead Status Exists Or Not");
                throw ex;
            }
        }

        public bool IsLeadFlowExists(int? leadFlowID)
        {
            try
            {
                // Same pattern as the source action check, over LeadFlows by LeadFlowID.
                List<LeadFlow> lstlead = dataContext.LeadFlows.Where(u => u.LeadFlowID == leadFlowID).ToList();
                if (lstlead.Count() > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling logObj = new ErrorLogHandling();
                logObj.SaveError("", "System", "LeadRepository/IsLeadFlowExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Lead Flow Exists Or Not");
                throw ex;
            }
        }

        public bool IsRelationExists(string relationID)
        {
            try
            {
                // The string argument is matched against Relation.ExternalReference, not against a
                // numeric RelationID. Several relations sharing a reference still give true.
                List<Relation> lstlead = dataContext.Relations.Where(u => u.ExternalReference == relationID).ToList();
                if (lstlead.Count() > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling logObj = new ErrorLogHandling();
                logObj.SaveError("", "System", "LeadRepository/IsRelationExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Relation Exists Or Not");
                throw ex;
            }
        }

        public bool IsCheckLead(string externalreference)
        {
            bool isDelete = false;
            try
            {
                isDelete = false;
                // Takes the first lead with this ExternalReference and projects its LeadID. When
                // none exists the value is 0, and the method returns false.
                int leadid = dataContext.Leads.Where(u => u.ExternalReference == externalreference).Select(t => t.LeadID).FirstOrDefault();
                if (leadid != 0)
                {
                    isDelete = true;
                }
                else
                {
                    isDelete=false;
                }
                return isDelete;

            }
            catch (Exception ex)
            {
                ErrorLogHandling logObj = new ErrorLogHandling();
                // The logged location and description name IsCheckQuote, so log entries from this
                // method appear under that label.
                logObj.SaveError("", "System", "LeadRepository/IsCheckQuote", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Check Quote Or Not.");
                throw ex;
            }

        }

        public bool IsCheckDeleteLead(string externalreference)
        {
            bool isDelete = false;
            try
            {
                isDelete = false;
                // A leadid of 0 means no lead carries this reference, and the method returns
                // false.
                int leadid = dataContext.Leads.Where(u => u.ExternalReference == externalreference).Select(t => t.LeadID).FirstOrDefault();
                if (leadid != 0)
                {
                    // Looks for at least one LeadFiles row and one LeadInteractions row for the
                    // lead. Each query stops at its first match.
                    var leadFile = dataContext.LeadFiles.Where(p => p.LeadID == leadid).FirstOrDefault();
                    var leadInteraction = dataContext.LeadInteractions.Where(t => t.LeadID == leadid).FirstOrDefault();

                    // The result is true when the lead has a file, an interaction or both, meaning
                    // it has activity attached. DeleteLeadForWebservice reads true as "cannot
                    // delete" and false as "may try to delete".
                    if (leadFile == null && leadInteraction == null)
                    {
                        isDelete = false;
                    }
                    else
                    {
                        isDelete = true;
                    }
                }
                else
                {
                    isDelete = false;
                }

                return isDelete;
            }
            catch (Exception ex)
            {
                ErrorLogHandling logObj = new ErrorLogHandling();
                logObj.SaveError("", "System", "LeadRepository/IsCheckDeleteLead", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Check Delete Lead Or Not.");
                throw ex;
            }

        }

        public ResponseWebserviceModel DeleteLeadForWebservice(RequestDeleteLeadModel requestdeleteleadModel)
        {
            ResponseWebserviceModel responseDeleteLeadModel = new ResponseWebserviceModel();
            ErrorLogHandling logObj = new ErrorLogHandling();
            try
            {

                // A null, empty or whitespace reference is rejected before any query, with
                // ErrorType "Custom". All rejections fill the same five response fields:
                // EmailAddress is echoed from the request, SystemMessage stays empty, and
                // ActionName and CustomMessage describe the outcome.
                if (!string.IsNullOrWhiteSpace(requestdeleteleadModel.ExternalReference))
                {
                    // IsCheckDeleteLead also returns false when no lead exists. A false here
                    // therefore does not prove the lead exists, which is why the lead is loaded
                    // and null-checked next.
                    bool IsCheckDeleteLead = this.IsCheckDeleteLead(requestdeleteleadModel.ExternalReference);
                    if (IsCheckDeleteLead == false)
                    {
                        Lead lead = dataContext.Leads.FirstOrDefault(leadobj => leadobj.ExternalReference == requestdeleteleadModel.ExternalReference);

                        if (lead != null)
                        {
                            // Only a lead that has never been edited is deleted. Both UpdatedAt
                            // and UpdatedUser must be null, so if either is set the request is
                            // refused with a Custom error. The update methods below set both
                            // fields, so a lead they have touched can no longer be deleted this
                            // way.
                            if (lead.UpdatedAt == null && lead.UpdatedUser == null)
                            {
                                // Delete is inherited from BaseRepository. A successful delete
                                // returns an empty ErrorType and SystemMessage.
                                Delete(lead);
                                responseDeleteLeadModel.EmailAddress = requestdeleteleadModel.EmailAddress;
                                responseDeleteLeadModel.CustomMessage = "The Lead was deleted successfully.";
                                responseDeleteLeadModel.SystemMessage = "";
                                responseDeleteLeadModel.ActionName = "LeadRepository/DeleteLeadForWebservice";
                                responseDeleteLeadModel.ErrorType = "";
                                return responseDeleteLeadModel;
                            }
                            else
                            {
                                responseDeleteLeadModel.EmailAddress = requestdeleteleadModel.EmailAddress;
                                responseDeleteLeadModel.CustomMessage = "The Lead was updatedat and updateduser is not null.";
                                responseDeleteLeadModel.SystemMessage = "";
                                responseDeleteLeadModel.ActionName = "LeadRepository/UpdateLeadForWebservice";
                                responseDeleteLeadModel.ErrorType = "Custom";
                                return responseDeleteLeadModel;
                            }
                        }
                        else
                        {
                            responseDeleteLeadModel.EmailAddress = requestdeleteleadModel.EmailAddress;
                            responseDeleteLeadModel.CustomMessage = "This Lead does not yet exist. The ExternalReference can't be found.";
                            responseDeleteLeadModel.SystemMessage = "";
                            responseDeleteLeadModel.ActionName = "LeadRepository/DeleteLeadForWebservice";
                            responseDeleteLeadModel.ErrorType = "Custom";
                            return responseDeleteLeadModel;
                        }
                    }
                    else
                    {
                        // Reached when IsCheckDeleteLead found files or interactions on the lead.
                        responseDeleteLeadModel.EmailAddress = requestdeleteleadModel.EmailAddress;
                        responseDeleteLeadModel.CustomMessage = "This Lead can no longer be deleted.";
                        responseDeleteLeadModel.SystemMessage = "";
                        responseDeleteLeadModel.ActionName = "LeadRepository/DeleteLeadForWebservice";
                        responseDeleteLeadModel.ErrorType = "Custom";
                        return responseDeleteLeadModel;
                    }
                }
                else
                {
                    responseDeleteLeadModel.EmailAddress = requestdeleteleadModel.EmailAddress;
                    responseDeleteLeadModel.CustomMessage = "An ExternalReference is required.";
                    responseDeleteLeadModel.SystemMessage = "";
                    responseDeleteLeadModel.ActionName = "LeadRepository/DeleteLeadForWebservice";
                    responseDeleteLeadModel.ErrorType = "Custom";
                    return responseDeleteLeadModel;
                }

            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown here, unlike the rest of this class. They become a
                // response with ErrorType "System", and the exception message goes into
                // SystemMessage.
                responseDeleteLeadModel.EmailAddress = requestdeleteleadModel.EmailAddress;
                responseDeleteLeadModel.CustomMessage = "Error generating at Delete Lead Web Services.";
                responseDeleteLeadModel.SystemMessage = ex.Message.ToString();
                responseDeleteLeadModel.ActionName = "LeadRepository/DeleteLeadForWebservice";
                responseDeleteLeadModel.ErrorType = "System";
                return responseDeleteLeadModel;
            }
        }

        public bool UpdateLeadInteractionAndSendEmail(LeadModel leadModel)
        {
            try
            {
                // Loads the tracked lead by LeadID. If no lead has that ID, leadObj is null and
                // the next line throws. The general catch then logs that exception and rethrows
                // it.
                Lead leadObj = dataContext.Leads.FirstOrDefault(lead => lead.LeadID == leadModel.LeadID);
                leadObj.LeadID = leadModel.LeadID;
                leadObj.Relation = leadModel.Relation;
                leadObj.RelationID = leadModel.RelationID;
                // This method copies LeadStatus as well as the relation fields. That is the
                // difference from UpdateLeadFromUnBoundRelations, which leaves the status
                // untouched.
                leadObj.LeadStatus = leadModel.LeadStatus;
                leadObj.RelationOrigin = leadModel.RelationOrigin;
                leadObj.LeadFlowID = leadObj.LeadFlowID;
                // Stamps local server time and the updating user. Once these are set,
                // DeleteLeadForWebservice refuses to delete the lead.
                leadObj.UpdatedAt = DateTime.Now;
                leadObj.UpdatedUser = leadModel.UpdatedUser;
                // Update comes from BaseRepository. Entity validation failures raised from it are
                // handled by the first catch.
                Update(leadObj);
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                string errorMessage = string.Empty;
                foreach (DbEntityValidationResult validationResult in dbEx.EntityValidationErrors)
                {
                    // Builds a header naming the entity type and its state. The lines appended
                    // below add one "- Property ..., Error ..." entry per validation error.
                    errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);
                    foreach (DbValidationError validationError in validationResult.ValidationErrors)
                    {
                        errorMessage = errorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling logObj = new ErrorLogHandling();
                // The assembled validation text is logged as the description instead of a fixed
                // message, and then the exception is rethrown.
                logObj.SaveError("", "System", "LeadRepository/UpdateLeadInteractionAndSendEmail", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling logObj = new ErrorLogHandling();
                logObj.SaveError("", "System", "LeadRepository/UpdateLeadInteractionAndSendEmail", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateLeadInteractionAndSendEmail");
                throw ex;
            }
        }

        public bool UpdateLeadFromUnBoundRelations(LeadModel leadModel)
        {
            try
            {
                // Same load as in UpdateLeadInteractionAndSendEmail. A missing LeadID leads to a
                // null dereference, which is logged and rethrown by the general catch.
                Lead leadObj = dataContext.Leads.FirstOrDefault(lead => lead.LeadID == leadModel.LeadID);
                leadObj.LeadID = leadModel.LeadID;
                // Copies Relation, RelationID and RelationOrigin from the model. LeadStatus is
                // deliberately not touched here.
                leadObj.Relation = leadModel.Relation;
                leadObj.RelationID = leadModel.RelationID;
                leadObj.RelationOrigin = leadModel.RelationOrigin;
                leadObj.LeadFlowID = leadObj.LeadFlowID;
                // As in the method above, setting UpdatedAt and UpdatedUser makes the lead
                // ineligible for webservice deletion.
                leadObj.UpdatedAt = DateTime.Now;
                leadObj.UpdatedUser = leadModel.UpdatedUser;
                Update(leadObj);
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                // Builds the same validation detail text as in UpdateLeadInteractionAndSendEmail,
                // logged under this method's location before the rethrow.
                string errorMessage = string.Empty;
                foreach (DbEntityValidationResult validationResult in dbEx.EntityValidationErrors)
                {
                    errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);
                    foreach (DbValidationError validationError in validationResult.ValidationErrors)
                    {
                        errorMessage = errorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling logObj = new ErrorLogHandling();
                logObj.SaveError("", "System", "LeadRepository/UpdateLeadFromUnBoundRelations", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling logObj = new ErrorLogHandling();
                logObj.SaveError("", "System", "LeadRepository/UpdateLeadFromUnBoundRelations", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateLeadFromUnBoundRelations");
                throw ex;
            }
        }

    } //End of LeadRepository

}
