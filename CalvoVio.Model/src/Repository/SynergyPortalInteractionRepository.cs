/*
 * Reads and writes SynergyPortalInteraction rows through the data context inherited from
 * BaseRepository. Listing by roadmap id first tries a per-roadmap cache entry; if there is none,
 * it projects the rows into models, looking up each row's status name and creator display name,
 * newest first. Fetching by interaction id projects a single row the same way, minus the display
 * name. Adding maps a model onto a new entity, turns empty email strings into null, calls AddNew,
 * then pushes a non-zero status to the roadmap through RoadmapRepository. Failures are logged with
 * ErrorLogHandling and rethrown, except entity validation errors on add, which are logged and
 * reported as a returned 0.
 */
#region NameSpaceReference

using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Linq.Expressions;
#endregion
namespace CalvoVio.Model.Repository
{
    public class SynergyPortalInteractionRepository : BaseRepository<SynergyPortalInteraction, CalvoVioDBContext>, ISynergyPortalInteractionRepository
    {
        #region CacheKeyList_Initialize
        /// <summary>
        /// One provider per repository instance; in this class it is only read from, in the listing
        /// method, and nothing here stores into it.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();

        #endregion

        #region Function_GetAllSynergyInteraction
        /// <summary>
        /// Get All Synergy Interaction
        /// </summary>
        /// <returns></returns>
        public IList<SynergyPortalInteractionModel> GetAllSynergyInteraction(int id)
        {
            IList<SynergyPortalInteractionModel> leadInteractionList;
            try
            {
                TranslatorHelper resources = new TranslatorHelper();
                // Loads every resource entry once so that both lookups below run in memory against
                // the same list.
                List<ResourceEntry> _resources = resources.GetAllResources().ToList();
                var key = "Common.EmailSentSuccesfully";
                var successTitle = _resources.Where(i => i.Name == key).Select(i => i.Value).FirstOrDefault();
                // A missing key and a stored empty value both fall back to the built-in English
                // text, and the same rule applies to the subject text below.
                if (string.IsNullOrEmpty(successTitle)) { successTitle = "Email Has Been Sent Successfully"; }
                var keysubject = "Common.EmailSentSuccessfullyWithMessage";
                var successSubject = _resources.Where(i => i.Name == keysubject).Select(i => i.Value).FirstOrDefault();
                if (string.IsNullOrEmpty(successSubject)) { successSubject = "An Email has been sent with subject:"; }
                List<SynergyPortalInteractionModel> viewLeadInteraction = new List<SynergyPortalInteractionModel>();
                var _cachedResource = "";
                // The roadmap id is appended to the shared base key, so id 7 gives "<base key>_7"
                // and each roadmap has its own cache entry.
                _cachedResource = CommanMethods.GetAllLeadInteractionCachedKey() + "_" + id;
                // The cache is used only when caching is not disabled and the entry exists; in
                // every other case the database query below runs.
                if (CommanMethods.IsDisableCache() == false && cacheProvider.IsSet(_cachedResource))
                {
                    // The cast requires the cached object to be a
                    // List<SynergyPortalInteractionModel>; anything else throws an
                    // InvalidCastException, which the catch below logs and rethrows.
                    viewLeadInteraction = (List<SynergyPortalInteractionModel>)cacheProvider.Get(_cachedResource);

                    leadInteractionList = viewLeadInteraction;
                }
                else
                {
                    // The whole projection runs as one query, and ToList executes it. StatusName
                    // and DisplayName are correlated subqueries whose FirstOrDefault yields null
                    // when no status or user matches. A roadmap with no interactions gives an
                    // empty list, not null.
                    leadInteractionList = dataContext.SynergyPortalInteractions.Where(intraction => intraction.RoadmapID == id).Select(intraction => new SynergyPortalInteractionModel
                    {
                        SynergyInteractionID = intraction.SynergyInteractionID,
                        Remarks = intraction.Remarks,
                        AssessmentDate = intraction.AssessmentDate,
                        Status = intraction.Status,
                        StatusName = dataContext.Status.Where(s => s.Id == intraction.Status).Select(s => s.Name).FirstOrDefault(),

                        CreatedUser = intraction.CreatedUser,
                        UpdatedUser = intraction.UpdatedUser,
                        CreatedAt = intraction.CreatedAt,
                        UpdatedAt = intraction.UpdatedAt,
                        DisplayName = dataContext.Users.Where(u => u.UserID == intraction.CreatedUser).Select(s => s.DisplayName).FirstOrDefault(),
                        SubjectText = intraction.SubjectText,
                        SynergyToEmail = intraction.SynergyToEmail,
                        SynergyCCEmail = intraction.SynergyCCEmail,
                        SynergyBCCEmail = intraction.SynergyBCCEmail,
                        SynergyFromEmail = intraction.SynergyFromEmail

                    }).OrderByDescending(li => li.CreatedAt).ToList();
                }
            }
            catch (Exception ex)
            {
                var errorSave = new ErrorLogHandling();
                // Stores the stack trace and message so the details are kept even after the
                // exception leaves this method.
                errorSave.SaveError("", "System", "LeadInteractionRepository/GetAllLeadInteraction",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Lead Interaction");
                // Rethrowing with throw ex starts the exception's stack trace here; the fuller
                // trace survives only in the entry logged above.
                throw ex;
            }
            return leadInteractionList;
        }
        #endregion

        #region Function_GetSynergyIntractionBySynergyIntractionID
        /// <summary>
        /// Get Synergy Intraction By SynergyIntractionID
        /// </summary>
        /// <returns></returns>
        public SynergyPortalInteractionModel GetSynergyIntractionBySynergyIntractionID(int intractionId)
        {
            SynergyPortalInteractionModel leadInteraction;
            try
            {
                // FirstOrDefault returns null when no row has this id, so callers must handle a
                // null model. Unlike the listing, DisplayName is not filled here.
                leadInteraction = dataContext.SynergyPortalInteractions.Where(intraction => intraction.SynergyInteractionID == intractionId).Select(intraction => new SynergyPortalInteractionModel
                {
                    SynergyInteractionID = intraction.SynergyInteractionID,
                    Remarks = intraction.Remarks,
                    AssessmentDate = intraction.AssessmentDate,
                    Status = intraction.Status,
                    StatusName = dataContext.Status.Where(s => s.Id == intraction.Status).Select(s => s.Name).FirstOrDefault(),
                    CreatedUser = intraction.CreatedUser,
                    UpdatedUser = intraction.UpdatedUser,
                    CreatedAt = intraction.CreatedAt,
                    UpdatedAt = intraction.UpdatedAt,
                    SubjectText = intraction.SubjectText,
                    SynergyToEmail = intraction.SynergyToEmail,
                    SynergyCCEmail = intraction.SynergyCCEmail,
                    SynergyBCCEmail = intraction.SynergyBCCEmail,
                    SynergyFromEmail = intraction.SynergyFromEmail
                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                var errorSave = new ErrorLogHandling();
                // Same log-then-rethrow pattern as the listing method, with labels naming this
                // method.
                errorSave.SaveError("", "System", "SynergyPortalInteractionRepository/GetSynergyIntractionBySynergyIntractionID",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetSynergyIntractionBySynergyIntractionID");
                throw ex;
            }

            return leadInteraction;
        }
        #endregion

        #region Function_AddNewSynergyPortalInteraction
        /// <summary>
        ///  Add New Synergy Portal Interaction
        /// </summary>
        /// <returns></returns>
        public int AddNewSynergyPortalInteraction(SynergyPortalInteractionModel synergyinteractionModel)
        {
            SynergyPortalInteraction synergyIntraction;
            int intraction_ID;

            try
            {
                synergyIntraction = new SynergyPortalInteraction();
                // The entity takes whatever id the model carries; the value actually returned is
                // read back from the entity after AddNew.
                synergyIntraction.SynergyInteractionID = synergyinteractionModel.SynergyInteractionID;
                synergyIntraction.RoadmapID = synergyinteractionModel.RoadmapID;
                synergyIntraction.Remarks = synergyinteractionModel.Remarks;
                synergyIntraction.Status = synergyinteractionModel.Status;
                synergyIntraction.AssessmentDate = synergyinteractionModel.AssessmentDate;
                synergyIntraction.CreatedUser = synergyinteractionModel.CreatedUser;
                synergyIntraction.UpdatedUser = synergyinteractionModel.UpdatedUser;
                synergyIntraction.SubjectText = synergyinteractionModel.SubjectText;
                // Only an exact empty string becomes null. A null stays null through the else
                // branch, and whitespace-only text is stored as given; the three blocks below
                // follow the same rule.
                if(synergyinteractionModel.SynergyFromEmail=="")
                {
                    synergyIntraction.SynergyFromEmail = null;
                }
                else
                {
                    synergyIntraction.SynergyFromEmail = synergyinteractionModel.SynergyFromEmail;
                }
                if (synergyinteractionModel.SynergyCCEmail == "")
                {
                    synergyIntraction.SynergyCCEmail = null;
                }
                else
                {
                    synergyIntraction.SynergyCCEmail = synergyinteractionModel.SynergyCCEmail;
                }
                if (synergyinteractionModel.SynergyBCCEmail == "")
                {
                    synergyIntraction.SynergyBCCEmail = null;
                }
                else
                {
                    synergyIntraction.SynergyBCCEmail = synergyinteractionModel.SynergyBCCEmail;
                }
                if (synergyinteractionModel.SynergyToEmail == "")
                {
                    synergyIntraction.SynergyToEmail = null;
                }
                else
                {
                    synergyIntraction.SynergyToEmail = synergyinteractionModel.SynergyToEmail;
                }

                // CreatedAt comes from the server's local clock rather than the model, and
                // UpdatedAt is not set on insert.
                synergyIntraction.CreatedAt = DateTime.Now;

                // The roadmap update below runs only after AddNew returns; an exception from
                // either step other than a validation error reaches the generic catch.
                AddNew(synergyIntraction);

                //updating status in RoadMap
                if (synergyinteractionModel.Status != 0)
                {
                    if (synergyinteractionModel.Status != null)
                    {
                        RoadmapRepository roadmap = new RoadmapRepository();
                        RoadmapModel roadmapmodel = new RoadmapModel();
                        // Converts the checked status to a plain int for the roadmap model, so
                        // Status 3 becomes StatusID 3.
                        roadmapmodel.StatusID = Convert.ToInt32(synergyinteractionModel.Status);
                        roadmapmodel.RoadmapID = synergyinteractionModel.RoadmapID;
                        roadmap.UpdateRoadmapStatus(roadmapmodel);
                    }
                }

                // This id is read after AddNew, so it reflects any value AddNew assigned to the
                // entity.
                intraction_ID = synergyIntraction.SynergyInteractionID;
            }
            catch (DbEntityValidationException e)
            {
                string fullErrorMessage = string.Empty;
                // Each entity's header line replaces the text built so far, so the logged message
                // lists the property errors of the last entity in the collection.
                foreach (var eve in e.EntityValidationErrors)
                {


                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        fullErrorMessage += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var errorSave = new ErrorLogHandling();
          
                errorSave.SaveError("", "System", "SynergyPortalInteractionRepository/AddNewSynergyPortalInteraction",
                  e.StackTrace.ToString(), e.Message.ToString(), fullErrorMessage);
                // A return of 0 tells callers that validation failed; the exception is not
                // rethrown.
                intraction_ID = 0;

            }
            catch (Exception ex)
            {
                // Other failures propagate to the caller without being logged by this method.
                throw ex;
            }
            return intraction_ID;
        }
        #endregion
    }
}
