/*
 * Creates and stores one Status entity from a StatusModel. The id argument decides which module
 * flag is set and also becomes SecurityKeyID. AddNewStatus copies the caller's Id, name, final,
 * success and active flags and color onto a new Status, and sets every Module flag to false except
 * the one its branch selects. It then hands the entity to the inherited AddNew. The lead,
 * issue-tracker, quote and policy branches also remove cached status lists from cacheProvider.
 * Validation failures are logged through ErrorLogHandling with their property errors and then
 * rethrown; any other exception is rethrown without logging.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Web;

namespace CalvoVio.Model.Repository
{
    public partial class StatusRepository : BaseRepository<Status, CalvoVioDBContext>, IStatusRepository
    {
        /// <summary>
        /// Returns Obj.Id, which each matched branch copies from statusModel.Id, so the caller
        /// supplies the Id. IsPolicyStatus is read only when id is 141. An id that matches no
        /// branch builds nothing, calls no AddNew, clears no cache and returns Obj.Id without it
        /// ever being set from statusModel. A null statusModel throws NullReferenceException at the
        /// Color check, and the general catch rethrows it.
        /// </summary>
        public int AddNewStatus(StatusModel statusModel, bool IsPolicyStatus, int id)
        {
            try
            {
                // One entity instance serves every branch; only the branch matching id fills it in
                // and adds it, so at most one Status is stored per call.
                Status Obj = new Status();
                string clr = null;
                // Color is optional: when it is null, clr stays null and the stored Color is null
                // rather than an empty string.
                if (statusModel.Color != null)
                {
                    // Replace removes every '#', not only a leading one, so '#FF0000' is stored as
                    // 'FF0000' and '##A1' as 'A1'.
                    clr = statusModel.Color.Replace("#", "");
                }

                // The branches differ only in which flag is true, what SecurityKeyID becomes and
                // which cache keys are removed. Every branch writes all ten module and policy
                // flags explicitly, so a new status type needs its own else-if that does the same.
                if (id == 1) //OEM Processing Instruction
                {
                    Obj.Id = statusModel.Id;
                    Obj.IsFinal = statusModel.IsFinal;
                    Obj.IsSuccesful = statusModel.IsSuccesful;
                    Obj.ModuleProcessing = true;
                    Obj.ModuleLeads = false;
                    Obj.ModuleAdvisor = false;
                    Obj.ModuleWebForms = false;
                    Obj.ModuleTestFlows = false;
                    Obj.ModuleIssueTracker = false;
                    Obj.ModuleQuestionnaires = false;
                    Obj.ModuleSales = false;
                    // The stored IsPolicyStatus is true only in the id 273 branch and the policy
                    // half of the id 141 branch; elsewhere it is false whatever the argument says.
                    Obj.IsPolicyStatus = false;
                    // CreatedAt and UpdatedAt come from two separate local-time DateTime.Now
                    // reads, so on a new row they can differ by a few ticks.
                    Obj.CreatedAt = DateTime.Now;
                    Obj.UpdatedAt = DateTime.Now;
                    Obj.Name = statusModel.Name;
                    // SecurityKeyID records the id that selected the branch; id 141 with
                    // IsPolicyStatus true is the only case that stores a different value.
                    Obj.SecurityKeyID = id;
                    Obj.Color = clr;
                    Obj.IsActive = statusModel.IsActive;
                    // New statuses always start not deleted, while IsActive comes from the caller.
                    Obj.IsDeleted = false;
                    Obj.ModuleSynergyPortal = false;
                    // No cacheProvider keys are removed after this add, unlike the lead,
                    // issue-tracker, quote and policy branches.
                    AddNew(Obj);
                }
                else if (id == 2) //Webform Lead Status
                {
                    Obj.Id = statusModel.Id;
                    Obj.IsFinal = statusModel.IsFinal;
                    Obj.IsSuccesful = statusModel.IsSuccesful;
                    Obj.ModuleProcessing = false;
                    Obj.ModuleLeads = false;
                    Obj.ModuleAdvisor = false;
                    Obj.ModuleTestFlows = false;
                    // Same shape as the id 1 branch, with ModuleWebForms as the only true module
                    // flag and no cache keys cleared.
                    Obj.ModuleWebForms = true;
                    Obj.ModuleIssueTracker = false;
                    Obj.ModuleQuestionnaires = false;
                    Obj.ModuleSales = false;
                    Obj.IsPolicyStatus = false;
                    Obj.CreatedAt = DateTime.Now;
                    Obj.UpdatedAt = DateTime.Now;
                    Obj.SecurityKeyID = id;
                    Obj.Name = statusModel.Name;
                    Obj.Color = clr;
                    Obj.IsActive = statusModel.IsActive;
                    Obj.IsDeleted = false; 
                    Obj.ModuleSynergyPortal = false;
                    AddNew(Obj);
                }
                else if (id == 12) //Test Flow Result Status
                {
                    Obj.Id = statusModel.Id;
                    Obj.IsFinal = statusModel.IsFinal;
                    Obj.IsSuccesful = statusModel.IsSuccesful;
                    Obj.ModuleProcessing = false;
                    Obj.ModuleLeads = false;
                    Obj.ModuleAdvisor = false;
                    // ModuleTestFlows is the only true flag for id 12; no cache keys are cleared
                    // here either.
                    Obj.ModuleTestFlows = true;
                    Obj.ModuleWebForms = false;
                    Obj.ModuleIssueTracker = false;
                    Obj.ModuleQuestionnaires = false;
                    Obj.ModuleSales = false;
                    Obj.IsPolicyStatus = false;
                    Obj.CreatedAt = DateTime.Now;
                    Obj.UpdatedAt = DateTime.Now;
                    Obj.Name = statusModel.Name;
                    Obj.SecurityKeyID = id;
                    Obj.Color = clr;
                    Obj.IsActive = statusModel.IsActive;
                    Obj.IsDeleted = false;
                    Obj.ModuleSynergyPortal = false;
                    AddNew(Obj);
                }
                else if (id == 35) //Lead Status
                {
                    Obj.Id = statusModel.Id;
                    Obj.IsFinal = statusModel.IsFinal;
                    Obj.IsSuccesful = statusModel.IsSuccesful;
                    Obj.ModuleProcessing = false;
                    // ModuleLeads is the only true module flag for id 35.
                    Obj.ModuleLeads = true;
                    Obj.ModuleTestFlows = false;
                    Obj.ModuleAdvisor = false;
                    Obj.ModuleWebForms = false;
                    Obj.ModuleIssueTracker = false;
                    Obj.ModuleQuestionnaires = false;
                    Obj.ModuleSales = false;
                    Obj.IsPolicyStatus = false;
                    Obj.SecurityKeyID = id;
                    Obj.CreatedAt = DateTime.Now;
                    Obj.UpdatedAt = DateTime.Now;
                    Obj.Name = statusModel.Name;
                    Obj.Color = clr;
                    Obj.IsActive = statusModel.IsActive;
                    Obj.IsDeleted = false;
                    Obj.ModuleSynergyPortal = false;
                    // Here the cache keys are removed after AddNew, so if AddNew throws they are
                    // left in place. The GetAllIsFinalPolicyStatusses key is removed too, even
                    // though this row has IsPolicyStatus false.
                    AddNew(Obj);
                    //Clear caching
                    cacheProvider.Remove("GetAllLeadStatusses");
                    cacheProvider.Remove("GetAllIsFinalLeadStatusses");
                    cacheProvider.Remove("GetAllNotFinalAndSuccesfulLeadStatusses");
                    cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                }
                else if (id == 71) //Issue Tracker Status
                {
                    Obj.Id = statusModel.Id;
                    Obj.IsFinal = statusModel.IsFinal;
                    Obj.IsSuccesful = statusModel.IsSuccesful;
                    Obj.ModuleProcessing = false;
                    Obj.ModuleLeads = false;
                    Obj.ModuleTestFlows = false;
                    Obj.ModuleAdvisor = false;
                    Obj.ModuleWebForms = false;
                    // ModuleIssueTracker is the only true module flag for id 71.
                    Obj.ModuleIssueTracker = true;
                    Obj.ModuleQuestionnaires = false;
                    Obj.ModuleSales = false;
                    Obj.IsPolicyStatus = false;
                    Obj.SecurityKeyID = id;
                    Obj.CreatedAt = DateTime.Now;
                    Obj.UpdatedAt = DateTime.Now;
                    Obj.Name = statusModel.Name;
                    Obj.Color = clr;
                    Obj.IsActive = statusModel.IsActive;
                    Obj.IsDeleted = false;
                    Obj.ModuleSynergyPortal = false;
                    // As in the lead branch, removal follows AddNew and drops the
                    // GetAllIsFinalPolicyStatusses entry along with the two issue-tracker keys.
                    AddNew(Obj);
                    //Clear caching
                    cacheProvider.Remove("GetAllIssueTrackerStatusses");
                    cacheProvider.Remove("GetAllIsFinalIssueTrackerStatusses");
                    cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                }
                else if (id == 127) //Questionnaires status
                {
                    Obj.Id = statusModel.Id;
                    Obj.IsFinal = statusModel.IsFinal;
                    Obj.IsSuccesful = statusModel.IsSuccesful;
                    Obj.ModuleProcessing = false;
                    Obj.ModuleLeads = false;
                    Obj.ModuleTestFlows = false;
                    Obj.ModuleAdvisor = false;
                    Obj.ModuleWebForms = false;
                    Obj.ModuleIssueTracker = false;
                    // ModuleQuestionnaires is the only true module flag for id 127.
                    Obj.ModuleQuestionnaires = true;
                    Obj.ModuleSales = false;
                    Obj.IsPolicyStatus = false;
                    Obj.SecurityKeyID = id;
                    Obj.CreatedAt = DateTime.Now;
                    Obj.UpdatedAt = DateTime.Now;
                    Obj.Name = statusModel.Name;
                    Obj.Color = clr;
                    Obj.IsActive = statusModel.IsActive;
                    Obj.IsDeleted = false;                  
                    Obj.ModuleSynergyPortal = false;
                    // No cache keys are cleared after adding a questionnaire status.
                    AddNew(Obj);
                    
                }
                else if (id == 141) //Quote Status
                {
                    // Only id 141 reads the IsPolicyStatus argument: false stores a sales status
                    // under SecurityKeyID 141, and true stores a policy status under 273.
                    if (IsPolicyStatus != true)
                    {
                        Obj.Id = statusModel.Id;
                        Obj.IsFinal = statusModel.IsFinal;
                        Obj.IsSuccesful = statusModel.IsSuccesful;
                        Obj.ModuleProcessing = false;
                        Obj.ModuleLeads = false;
                        Obj.ModuleTestFlows = false;
                        Obj.ModuleAdvisor = false;
                        Obj.ModuleWebForms = false;
                        Obj.ModuleIssueTracker = false;
                        Obj.ModuleQuestionnaires = false;
                        // ModuleSales is the only true module flag on the quote path.
                        Obj.ModuleSales = true;
                        Obj.IsPolicyStatus = false;
                        Obj.SecurityKeyID = id;
                        Obj.CreatedAt = DateTime.Now;
                        Obj.UpdatedAt = DateTime.Now;
                        Obj.Name = statusModel.Name;
                        Obj.Color = clr;
                        Obj.IsActive = statusModel.IsActive;
                        Obj.IsDeleted = false;
                        Obj.ModuleSynergyPortal = false;
                        //Clear caching
                        cacheProvider.Remove("GetAllQuoteStatusses");
                        cacheProvider.Remove("GetAllNotFinalAndSuccesfulQuoteStatusses");
                        cacheProvider.Remove("GetAllIsFinalSalesStatusses");
                        cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                        // In the quote and policy branches the four keys are removed before
                        // AddNew, so they are already gone if AddNew throws.
                        AddNew(Obj);
                    }
                    else
                    {
                        // With IsPolicyStatus true, every Module flag stays false. The result
                        // matches the entity the id 273 branch builds field for field, and the
                        // same four cache keys are removed.
                        Obj.Id = statusModel.Id;
                        Obj.IsFinal = statusModel.IsFinal;
                        Obj.IsSuccesful = statusModel.IsSuccesful;
                        Obj.ModuleProcessing = false;
                        Obj.ModuleLeads = false;
                        Obj.ModuleTestFlows = false;
                        Obj.ModuleAdvisor = false;
                        Obj.ModuleWebForms = false;
                        Obj.ModuleIssueTracker = false;
                        Obj.ModuleQuestionnaires = false;
                        Obj.ModuleSales = false;
                        Obj.IsPolicyStatus = true;
                        // SecurityKeyID is set to 273 rather than to id, so a policy status
                        // created through the quote path is stored just like one created with id
                        // 273.
                        Obj.SecurityKeyID = 273;
                        Obj.CreatedAt = DateTime.Now;
                        Obj.UpdatedAt = DateTime.Now;
                        Obj.Name = statusModel.Name;
                        Obj.Color = clr;
                        Obj.IsActive = statusModel.IsActive;
                        Obj.IsDeleted = false;
                        Obj.ModuleSynergyPortal = false;
                        //Clear caching
                        cacheProvider.Remove("GetAllQuoteStatusses");
                        cacheProvider.Remove("GetAllNotFinalAndSuccesfulQuoteStatusses");
                        cacheProvider.Remove("GetAllIsFinalSalesStatusses");
                        cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                        AddNew(Obj);
                    }
                }
                else if (id == 273) //Policy Status
                {
                    Obj.Id = statusModel.Id;
                    Obj.IsFinal = statusModel.IsFinal;
                    Obj.IsSuccesful = statusModel.IsSuccesful;
                    Obj.ModuleProcessing = false;
                    Obj.ModuleLeads = false;
                    Obj.ModuleTestFlows = false;
                    Obj.ModuleAdvisor = false;
                    Obj.ModuleWebForms = false;
                    Obj.ModuleIssueTracker = false;
                    Obj.ModuleQuestionnaires = false;
                    Obj.ModuleSales = false;
                    // IsPolicyStatus true with all Module flags false marks a policy status; it is
                    // set here whatever the IsPolicyStatus argument holds.
                    Obj.IsPolicyStatus = true;
                    Obj.SecurityKeyID = id;
                    Obj.CreatedAt = DateTime.Now;
                    Obj.UpdatedAt = DateTime.Now;
                    Obj.Name = statusModel.Name;
                    Obj.Color = clr;
                    Obj.IsActive = statusModel.IsActive;
                    Obj.IsDeleted = false;
                    Obj.ModuleSynergyPortal = false;
                    //Clear caching
                    cacheProvider.Remove("GetAllQuoteStatusses");
                    cacheProvider.Remove("GetAllNotFinalAndSuccesfulQuoteStatusses");
                    cacheProvider.Remove("GetAllIsFinalSalesStatusses");
                    cacheProvider.Remove("GetAllIsFinalPolicyStatusses");
                    // Removal happens before this AddNew as well, matching the quote branch.
                    AddNew(Obj);
                }
                else if (id == 197) //Synergy Portal
                {
                    Obj.Id = statusModel.Id;
                    Obj.IsFinal = statusModel.IsFinal;
                    Obj.IsSuccesful = statusModel.IsSuccesful;
                    Obj.ModuleProcessing = false;
                    Obj.ModuleLeads = false;
                    Obj.ModuleTestFlows = false;
                    Obj.ModuleAdvisor = false;
                    Obj.ModuleWebForms = false;
                    Obj.ModuleIssueTracker = false;
                    Obj.ModuleQuestionnaires = false;
                    Obj.ModuleSales = false;
                    Obj.IsPolicyStatus = false;
                    Obj.SecurityKeyID = id;
                    Obj.CreatedAt = DateTime.Now;
                    Obj.UpdatedAt = DateTime.Now;
                    Obj.Name = statusModel.Name;
                    Obj.Color = clr;
                    Obj.IsActive = statusModel.IsActive;
                    Obj.IsDeleted = false;
                    // ModuleSynergyPortal is true only in this branch; no cache keys are cleared
                    // for it.
                    Obj.ModuleSynergyPortal = true;
                    AddNew(Obj);
                }
                // For any matched branch, Obj.Id was copied from statusModel.Id before AddNew; for
                // an unmatched id, this method never assigned it.
                return Obj.Id;
            }
            catch (DbEntityValidationException ex)
            {
                // This handler exists for DbEntityValidationException, which carries per-entity
                // property errors that ex.Message alone does not include.
                string message = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    // The header is assigned with =, so each entity in EntityValidationErrors
                    // replaces the text built for the one before. The logged message therefore
                    // holds the header and property errors of the last entity only.
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                             eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        // Each property error is appended on its own line, so a failure on Name
                        // adds a line starting '- Property: "Name", Error:' followed by the
                        // validator's message.
                        message += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                      ve.PropertyName, ve.ErrorMessage);
                    }
                }

                // Logging runs before the rethrow, so the caller still receives the exception
                // after the details are recorded.
                ErrorLogHandling obj = new ErrorLogHandling();
                // The method path string marks where the error came from, and StackTrace and
                // Message are passed separately next to the composed validation text.
                obj.SaveError("", "System", "StatusRepository/AddNewStatus", ex.StackTrace.ToString(), ex.Message.ToString(), message);
                // An exception thrown inside this catch is not handled by the catch (Exception)
                // below, because sibling catch clauses only handle exceptions from the try block.
                throw ex;
            }
            catch (Exception ex)
            {
                // Every other exception, including a null statusModel or a failure in AddNew or
                // cacheProvider.Remove, is rethrown here without logging.
                throw ex;
            }
        }
    }
}
