/*
 * Reads and writes cancellation reason rows through the context and helper methods inherited from
 * BaseRepository, and maps each row to a CancellationReasonModel that carries all of its columns.
 * Writes are routed by an area number compared with ModuleMaster values: add builds a fresh row
 * flagged for that single area, while update copies the model onto the stored row and, in most
 * areas, forces that area's own flag on. Reads by area filter on the Module* flags, whereas the
 * lead, sales and per-channel lists filter on Show* flags or a stored procedure and are held in a
 * CacheProvider under string keys. Lead and sales writes, and deletes that find a row, remove the
 * two plain list keys so the next list call reloads from the database. The duplicate-name check
 * reads SecurityKeyID, which add and update both set to the area number.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Helper;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.ErrorHanddling;
using System.Configuration;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// This is the repository for cancellation reasons. Each reason is tied to an area through its
    /// Module* flags and its SecurityKeyID. The cached lead and sales lists are kept in line by
    /// removing their keys whenever this class changes a row.
    /// </summary>
    public class CancellationReasonRepository : BaseRepository<CancellationReason, CalvoVioDBContext>, ICancellationReasonRepository
    {
        /// <summary>
        /// The provider is created with each repository instance. Whether cached entries are shared
        /// between instances depends on the CacheProvider's backing store.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();

        /// <summary>
        /// Get CancellationReason by id
        /// </summary>
        /// <returns>CancellationReason</returns>
        public CancellationReasonModel GetAllCancellationReasonByCancellationReasonId(int cancellationreasonId)
        {
            // FirstOrDefault makes an id with no matching row return null instead of throwing, so
            // a caller must test the result before reading any property from it.
            try
            {
                // The projection runs in the database, so only the mapped columns are read and
                // none of the entities are tracked.
                return (from cancellationreason in dataContext.CancellationReasons where cancellationreason.CancellationReasonID == cancellationreasonId
                        select new CancellationReasonModel()
                        {
                            // Every column, including both timestamps and all five Show* flags, is
                            // copied into the model. A model read here can therefore be handed
                            // back to UpdateCancellationReason, which writes CreatedAt and the
                            // flags from the model, without losing the stored values.
                            CancellationReasonID = cancellationreason.CancellationReasonID,
                            CancellationReasonName = cancellationreason.CancellationReasonName,
                            ModuleProcessing= cancellationreason.ModuleProcessing,
                            ModuleLeads = cancellationreason.ModuleLeads,
                            ModuleAdvisor = cancellationreason.ModuleAdvisor,
                            ModuleTestFlows = cancellationreason.ModuleTestFlows,
                            ModuleIssueTracker = cancellationreason.ModuleIssueTracker,
                            SecurityKeyID = cancellationreason.SecurityKeyID,
                            ModuleWebForms = cancellationreason.ModuleWebForms,
                            CommentRequired  = cancellationreason.CommentRequired,
                            CreatedAt=cancellationreason.CreatedAt,
                            UpdatedAt=cancellationreason.UpdatedAt,
                            ModuleSales=cancellationreason.ModuleSales,
                            ShowInLeads = cancellationreason.ShowInLeads,
                            ShowInSales= cancellationreason.ShowInSales,
                            ShowInPages= cancellationreason.ShowInPages,
                            ShowInPolicy=cancellationreason.ShowInPolicy,
                            ShowInAssignedQuotesPolicy=cancellationreason.ShowInAssignedQuotesPolicy
                        }).FirstOrDefault();
            }

            catch (Exception exception)
            {
                //To throow the exception 
                ErrorLogHandling error = new ErrorLogHandling();
                // The first argument is left empty and "System" is recorded as the source for
                // every logged error in this class.
                error.SaveError("", "System", GetType().Name + "/" + "GetAllCancellationReasonByCancellationReasonId", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Cancellation Reason By Cancellation ReasonId");
                // Unlike GetAllCancellationReason, this method rethrows after logging, so a failed
                // lookup reaches the caller as an exception and is not mistaken for a missing id.
                throw exception;
            }
        }

        /// <summary>
        /// Get All CancellationReasons
        /// </summary>
        /// <returns>List of CancellationReason</returns>

        public IList<CancellationReasonModel> GetAllCancellationReason()
        {

            // All rows are returned whatever their Module* flags or SecurityKeyID, so this list
            // mixes the reasons of every area.
            try
            {
                // The OrderBy is applied to the projected query before ToList, so the sort by name
                // is still part of the database query rather than done in memory.
                List<CancellationReasonModel> list = (from cancellationreason in dataContext.CancellationReasons
                                                      select new CancellationReasonModel()
                                                      {
                                                          CancellationReasonID = cancellationreason.CancellationReasonID,
                                                          CancellationReasonName = cancellationreason.CancellationReasonName,
                                                          ModuleProcessing = cancellationreason.ModuleProcessing,
                                                          ModuleLeads = cancellationreason.ModuleLeads,
                                                          ModuleAdvisor = cancellationreason.ModuleAdvisor,

                                                          ModuleTestFlows = cancellationreason.ModuleTestFlows,
                                                          ModuleIssueTracker = cancellationreason.ModuleIssueTracker,
                                                          SecurityKeyID = cancellationreason.SecurityKeyID,
                                                          ModuleWebForms = cancellationreason.ModuleWebForms,
                                                          CommentRequired = cancellationreason.CommentRequired,
                                                          CreatedAt = cancellationreason.CreatedAt,
                                                          UpdatedAt = cancellationreason.UpdatedAt,
                                                          ModuleSales = cancellationreason.ModuleSales,
                                                          ShowInLeads = cancellationreason.ShowInLeads,
                                                          ShowInSales = cancellationreason.ShowInSales,
                                                          ShowInPages = cancellationreason.ShowInPages,
                                                          ShowInAssignedQuotesPolicy = cancellationreason.ShowInAssignedQuotesPolicy,
                                                          ShowInPolicy = cancellationreason.ShowInPolicy
                                                      }).OrderBy(c => c.CancellationReasonName).ToList();
                return list;
            }
            catch (Exception exception)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", GetType().Name + "/" + "GetAllCancellationReason", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Cancellation Reason");
                // Any failure is logged and then answered with an empty list instead of an
                // exception. A caller therefore cannot tell a failed read from a table that simply
                // has no rows.
                return new List<CancellationReasonModel>();
            }

        }

        /// <summary>
        /// This adds a reason under the area given by id and returns its CancellationReasonID. That
        /// is the database-generated key if the entity maps one, or otherwise the id copied from
        /// the model. An id matching no branch saves nothing and returns the model's id unchanged.
        /// </summary>
        public int AddNewCancellationReason(CancellationReasonModel cancellationreasonModel, int id)
        {
            // Each branch below fills every column of the new entity itself, so the model's
            // Module* flags, SecurityKeyID and timestamps are ignored. Only the name,
            // CommentRequired, the id and, for the lead and sales areas, some Show* flags come
            // from the model.
            try
            {
                // The entity is created before the area test. For an id that matches no branch it
                // is neither filled nor passed to AddNew, and the value returned is the
                // CancellationReasonID a new CancellationReason starts with, which is 0 unless its
                // own code sets another.
                CancellationReason cancellationreason = new CancellationReason();
                // id selects the area. The new row is flagged for that area alone, and id is
                // stored as its SecurityKeyID, which the duplicate-name check later filters on.
                // Only the lead and sales areas copy the Show* flags from the model. Every other
                // area forces them all to false.
                if (id == (int)ModuleMaster.Processings)
                {
                    // The name is stored exactly as given, with no trimming and no duplicate test.
                    // That test lives in IsCancellationReasonNameExists, which a caller runs
                    // separately with the same area number.
                    cancellationreason.CancellationReasonID = cancellationreasonModel.CancellationReasonID;
                    cancellationreason.CancellationReasonName = cancellationreasonModel.CancellationReasonName;
                    // Processing rows get ModuleProcessing alone. That is the flag the Processings
                    // lookup in GetAllCancellationReasonBySecurityId filters on, so the new row
                    // shows under that area and in no other area's filtered list.
                    cancellationreason.ModuleProcessing = true;
                    cancellationreason.ModuleLeads = false;
                    cancellationreason.ModuleAdvisor = false;
                    cancellationreason.ModuleWebForms = false;
                    cancellationreason.ModuleTestFlows = false;
                    cancellationreason.ModuleIssueTracker = false;
                    cancellationreason.ModuleSales = false;
                    // CommentRequired is copied from the model in every branch, so callers control
                    // it whatever the area.
                    cancellationreason.CommentRequired = cancellationreasonModel.CommentRequired;
                    // CreatedAt and UpdatedAt use local server time, not UTC.
                    cancellationreason.CreatedAt = DateTime.Now;
                    cancellationreason.UpdatedAt = DateTime.Now;
                    cancellationreason.SecurityKeyID = id;
                    // All Show* flags are false, so a processing reason can never enter the cached
                    // lead or sales lists. That is why this branch has no cache removal after
                    // AddNew.
                    cancellationreason.ShowInLeads = false;
                    cancellationreason.ShowInSales = false;
                    cancellationreason.ShowInPages = false;
                    cancellationreason.ShowInPolicy = false;
                    cancellationreason.ShowInAssignedQuotesPolicy = false;
            
                    // If AddNew throws, control goes to the catch blocks below and no id is
                    // returned to the caller.
                    AddNew(cancellationreason);
                }
                else if (id == (int)ModuleMaster.WebSite)
                {
                    cancellationreason.CancellationReasonID = cancellationreasonModel.CancellationReasonID;
                    cancellationreason.CancellationReasonName = cancellationreasonModel.CancellationReasonName;
                    cancellationreason.ModuleProcessing = false;
                    cancellationreason.ModuleLeads = false;
                    cancellationreason.ModuleAdvisor = false;
                    cancellationreason.ModuleTestFlows = false;
                    // The WebSite area is represented by ModuleWebForms, the same flag the WebSite
                    // lookup filters on. Renaming or swapping either side breaks the link between
                    // adding and listing.
                    cancellationreason.ModuleWebForms = true;
                    cancellationreason.ModuleIssueTracker = false;
                    cancellationreason.ModuleSales = false;
                    cancellationreason.CommentRequired = cancellationreasonModel.CommentRequired;
                    cancellationreason.CreatedAt = DateTime.Now;
                    cancellationreason.UpdatedAt = DateTime.Now;
                    cancellationreason.SecurityKeyID = id;
                    cancellationreason.ShowInLeads = false;
                    cancellationreason.ShowInSales = false;
                    cancellationreason.ShowInPages = false;
                    cancellationreason.ShowInPolicy = false;
                    cancellationreason.ShowInAssignedQuotesPolicy = false;
                    // No cache key is removed here. With every Show* flag false, the website
                    // reason cannot affect the cached lead or sales lists.
                    AddNew(cancellationreason);
                }
                else if (id == (int)ModuleMaster.Assessments)
                {
                    cancellationreason.CancellationReasonID = cancellationreasonModel.CancellationReasonID;
                    cancellationreason.CancellationReasonName = cancellationreasonModel.CancellationReasonName;
                    cancellationreason.ModuleProcessing = false;
                    cancellationreason.ModuleLeads = false;
                    cancellationreason.ModuleAdvisor = false;
                    // The Assessments area maps to the ModuleTestFlows flag, and the Assessments
                    // branch of GetAllCancellationReasonBySecurityId reads that same flag. The two
                    // must change together if the mapping changes.
                    cancellationreason.ModuleTestFlows = true;
                    cancellationreason.ModuleWebForms = false;
                    cancellationreason.ModuleIssueTracker = false;
                    cancellationreason.ModuleSales = false;
                    cancellationreason.CommentRequired = cancellationreasonModel.CommentRequired;
                    cancellationreason.CreatedAt = DateTime.Now;
                    cancellationreason.UpdatedAt = DateTime.Now;
                    cancellationreason.SecurityKeyID = id;
                    cancellationreason.ShowInLeads = false;
                    cancellationreason.ShowInSales = false;
                    cancellationreason.ShowInPages =false;
                    cancellationreason.ShowInPolicy = false;
                    cancellationreason.ShowInAssignedQuotesPolicy =false;
                   
                    AddNew(cancellationreason);
                }
                else if (id == (int)ModuleMaster.LeadMaster)
                {
                    cancellationreason.CancellationReasonID = cancellationreasonModel.CancellationReasonID;
                    cancellationreason.CancellationReasonName = cancellationreasonModel.CancellationReasonName;
                    cancellationreason.ModuleProcessing = false;
                    // ModuleLeads true places the row in both the lead and the sales area lookups,
                    // because both of those filter on ModuleLeads or ModuleSales.
                    cancellationreason.ModuleLeads = true;
                    cancellationreason.ModuleTestFlows = false;
                    cancellationreason.ModuleAdvisor = false;
                    cancellationreason.ModuleWebForms = false;
                    cancellationreason.ModuleSales = false;
                    cancellationreason.CommentRequired = cancellationreasonModel.CommentRequired;
                    cancellationreason.ModuleIssueTracker = false;
                    cancellationreason.SecurityKeyID = id;
                    cancellationreason.CreatedAt = DateTime.Now;
                    cancellationreason.UpdatedAt = DateTime.Now;
                    // A missing ShowInSales is stored as false rather than null.
                    if (!cancellationreasonModel.ShowInSales.HasValue)
                    {
                        cancellationreason.ShowInSales = false;
                    }
                    else
                    {
                        cancellationreason.ShowInSales = cancellationreasonModel.ShowInSales;
                    }
                    // For example, a model with ShowInSales = true and ShowInLeads = null stores
                    // true and false. After the cache keys are removed below, the reason appears
                    // in the next sales list but not in the next lead list.
                    if (!cancellationreasonModel.ShowInLeads.HasValue)
                    {
                        cancellationreason.ShowInLeads = false;
                    }
                    else
                    {
                        cancellationreason.ShowInLeads = cancellationreasonModel.ShowInLeads;
                    }
                    // Policy, assigned-quotes and pages flags are forced to false in the lead area
                    // even when the model sets them. Only the sales branch keeps those three from
                    // the model.
                    cancellationreason.ShowInPolicy = false;
                    cancellationreason.ShowInAssignedQuotesPolicy =false;
                    cancellationreason.ShowInPages = false;
                    AddNew(cancellationreason);
                    // Both the lead and sales cached lists are dropped, because a reason added
                    // here can carry ShowInSales as well as ShowInLeads. The removal comes after
                    // AddNew, so a save that throws leaves the cache untouched.
                    cacheProvider.Remove("GetAllLeadCancellationReason");
                    cacheProvider.Remove("GetAllSalesCancellationReason");
                }
                else if (id == (int)ModuleMaster.IssueTracker)
                {
                    cancellationreason.CancellationReasonID = cancellationreasonModel.CancellationReasonID;
                    cancellationreason.CancellationReasonName = cancellationreasonModel.CancellationReasonName;
                    cancellationreason.ModuleProcessing = false;
                    cancellationreason.ModuleLeads = false;
                    cancellationreason.ModuleTestFlows = false;
                    cancellationreason.ModuleAdvisor = false;
                    cancellationreason.ModuleWebForms = false;
                    // IssueTracker rows get ModuleIssueTracker alone, matching the flag that the
                    // IssueTracker lookup filters on.
                    cancellationreason.ModuleIssueTracker = true;
                    cancellationreason.ModuleSales = false;
                    cancellationreason.CommentRequired = cancellationreasonModel.CommentRequired;
                    cancellationreason.SecurityKeyID = id;
                    cancellationreason.CreatedAt = DateTime.Now;
                    cancellationreason.UpdatedAt = DateTime.Now;
                    cancellationreason.ShowInLeads = false;
                    cancellationreason.ShowInSales = false;
                    cancellationreason.ShowInPages = false;
                    cancellationreason.ShowInPolicy = false;
                    cancellationreason.ShowInAssignedQuotesPolicy =false;
                    // As in the processing, website and assessment branches, no cache key is
                    // removed, because no Show* flag can be true on this row.
                    AddNew(cancellationreason);
                }
                //for sales
                else if (id == (int)ModuleMaster.SalesMaster)
                {
                    cancellationreason.CancellationReasonID = cancellationreasonModel.CancellationReasonID;
                    cancellationreason.CancellationReasonName = cancellationreasonModel.CancellationReasonName;
                    cancellationreason.ModuleProcessing = false;
                    cancellationreason.ModuleLeads = false;
                    cancellationreason.ModuleTestFlows = false;
                    cancellationreason.ModuleAdvisor = false;
                    cancellationreason.ModuleWebForms = false;
                    cancellationreason.ModuleIssueTracker = false;
                    // ModuleSales true puts the row under both the sales and the lead area
                    // lookups, since both accept either flag.
                    cancellationreason.ModuleSales = true;
                    cancellationreason.CommentRequired = cancellationreasonModel.CommentRequired;
                    cancellationreason.SecurityKeyID = id;
                    cancellationreason.CreatedAt = DateTime.Now;
                    cancellationreason.UpdatedAt = DateTime.Now;
                    // Each nullable Show* flag left unset by the caller is stored as false.
                    if (!cancellationreasonModel.ShowInLeads.HasValue)
                    {
                        cancellationreason.ShowInLeads = false;
                    }
                    else
                    {
                        cancellationreason.ShowInLeads = cancellationreasonModel.ShowInLeads;
                    }
                    if (!cancellationreasonModel.ShowInSales.HasValue)
                    {
                        cancellationreason.ShowInSales = false;
                    }
                    else
                    {
                        cancellationreason.ShowInSales = cancellationreasonModel.ShowInSales;
                    }
                    // ShowInPages, ShowInPolicy and ShowInAssignedQuotesPolicy are taken from the
                    // model in this branch alone. They do not affect the two cached lists, which
                    // filter only on ShowInLeads and ShowInSales.
                    if (!cancellationreasonModel.ShowInPages.HasValue)
                    {
                        cancellationreason.ShowInPages = false;
                    }
                    else
                    {
                        cancellationreason.ShowInPages = cancellationreasonModel.ShowInPages;
                    }
                    if (!cancellationreasonModel.ShowInPolicy.HasValue)
                    {
                        cancellationreason.ShowInPolicy = false;
                    }
                    else
                    {
                        cancellationreason.ShowInPolicy = cancellationreasonModel.ShowInPolicy;
                    }
                    if (!cancellationreasonModel.ShowInAssignedQuotesPolicy.HasValue)
                    {
                        cancellationreason.ShowInAssignedQuotesPolicy = false;
                    }
                    else
                    {
                        cancellationreason.ShowInAssignedQuotesPolicy = cancellationreasonModel.ShowInAssignedQuotesPolicy;
                    }
                    AddNew(cancellationreason);
                    // Sales reasons can be flagged ShowInLeads too, so the lead cache is dropped
                    // along with the sales cache.
                    cacheProvider.Remove("GetAllSalesCancellationReason");
                    cacheProvider.Remove("GetAllLeadCancellationReason");
                }
                // The key is read after AddNew, so it reflects any value the save assigned.
                return cancellationreason.CancellationReasonID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Each entity overwrites errorMessages, so the log text holds the validation
                // errors of the last failing entity only.
                string errorMessages = string.Empty;
                // EntityValidationErrors holds one entry per invalid entity, and each entry
                // carries its own list of property errors.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                         validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // With one invalid entity carrying two property errors, the text is the
                        // header line followed by two "- Property" lines, each preceded by
                        // Environment.NewLine.
                        errorMessages += Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling error = new ErrorLogHandling();
                // The validation details travel in the last argument. The exception's own message
                // and stack trace are passed as separate arguments.
                error.SaveError("", "System", GetType().Name + "/" + "AddNewCancellationReason", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                // The exception is logged here and then rethrown to the caller.
                throw dbEx;
            }
            catch (Exception exception)
            {
                // Exceptions other than validation failures are rethrown here without being logged
                // by this method.
                throw exception;
            }

        }

        /// <summary>
        /// To Update CancellationReason in the database      
        /// </summary>
        /// <param 'cancellationreasonModel'>CancellationReason Model</param>
        public bool UpdateCancellationReason(int id, CancellationReasonModel cancellationreasonModel, int cid)
        {
            try
            {
                // The stored row is located by the model's CancellationReasonID and then
                // overwritten field by field before it is passed to Update.
                CancellationReason CancellationReason = dataContext.CancellationReasons.FirstOrDefault(s => s.CancellationReasonID == cancellationreasonModel.CancellationReasonID);
                // cid selects the area. Unlike add, every branch copies the Module* and Show*
                // flags from the model, so an updated row can end up flagged for several areas.
                // The branches differ in which flag they force on and in whether they remove cache
                // keys.
                if (cid == (int)ModuleMaster.Processings)
                {
                    // The key is written back with the same value the row was just found by, so
                    // the primary key does not change.
                    CancellationReason.CancellationReasonID = cancellationreasonModel.CancellationReasonID;
                    CancellationReason.CancellationReasonName = cancellationreasonModel.CancellationReasonName;
                    // In the Processings branch ModuleProcessing is copied from the model rather
                    // than forced true, so a model with it false takes the row out of the
                    // Processings lookup.
                    CancellationReason.ModuleProcessing = cancellationreasonModel.ModuleProcessing;
                    CancellationReason.ModuleTestFlows = cancellationreasonModel.ModuleTestFlows;
                    CancellationReason.ModuleLeads = cancellationreasonModel.ModuleLeads;
                    CancellationReason.ModuleAdvisor = cancellationreasonModel.ModuleAdvisor;
                    CancellationReason.ModuleWebForms = cancellationreasonModel.ModuleWebForms;
                    CancellationReason.ModuleIssueTracker = cancellationreasonModel.ModuleIssueTracker;
                    CancellationReason.ModuleSales = cancellationreasonModel.ModuleSales;
                    CancellationReason.CommentRequired = cancellationreasonModel.CommentRequired;
                    // CreatedAt comes from the model, so a model built from scratch instead of
                    // read through GetAllCancellationReasonByCancellationReasonId replaces the
                    // stored creation time with whatever it holds.
                    CancellationReason.CreatedAt = cancellationreasonModel.CreatedAt;
                    // UpdatedAt always takes the local server time, whatever the model holds.
                    CancellationReason.UpdatedAt = DateTime.Now;
                    // SecurityKeyID is overwritten with cid. Updating a reason under a different
                    // area therefore moves it into that area for the duplicate-name check.
                    CancellationReason.SecurityKeyID = cid;
                    CancellationReason.ShowInLeads = cancellationreasonModel.ShowInLeads;
                    CancellationReason.ShowInSales = cancellationreasonModel.ShowInSales;
                    CancellationReason.ShowInPages = cancellationreasonModel.ShowInPages;
                    CancellationReason.ShowInPolicy = cancellationreasonModel.ShowInPolicy;
                    CancellationReason.ShowInAssignedQuotesPolicy = cancellationreasonModel.ShowInAssignedQuotesPolicy;
                    Update(CancellationReason);
                }
                else if (cid == (int)ModuleMaster.WebSite)
                {
                    CancellationReason.CancellationReasonID = cancellationreasonModel.CancellationReasonID;
                    CancellationReason.CancellationReasonName = cancellationreasonModel.CancellationReasonName;
                    CancellationReason.ModuleTestFlows = cancellationreasonModel.ModuleTestFlows;
                    CancellationReason.ModuleProcessing = cancellationreasonModel.ModuleProcessing;
                    CancellationReason.ModuleLeads = cancellationreasonModel.ModuleLeads;
                    CancellationReason.ModuleAdvisor = cancellationreasonModel.ModuleAdvisor;
                    CancellationReason.ModuleIssueTracker = cancellationreasonModel.ModuleIssueTracker;
                    CancellationReason.ModuleSales = cancellationreasonModel.ModuleSales;
                    CancellationReason.CommentRequired = cancellationreasonModel.CommentRequired;
                    // WebSite forces ModuleWebForms true even when the model clears it, so a
                    // reason updated under this area always stays in the WebSite lookup.
                    CancellationReason.ModuleWebForms = true;
                    CancellationReason.SecurityKeyID = cid;
                    CancellationReason.CreatedAt = cancellationreasonModel.CreatedAt;
                    CancellationReason.UpdatedAt = DateTime.Now;
                    CancellationReason.ShowInLeads = cancellationreasonModel.ShowInLeads;
                    CancellationReason.ShowInSales = cancellationreasonModel.ShowInSales;
                    CancellationReason.ShowInPages = cancellationreasonModel.ShowInPages;
                    CancellationReason.ShowInPolicy = cancellationreasonModel.ShowInPolicy;
                    CancellationReason.ShowInAssignedQuotesPolicy = cancellationreasonModel.ShowInAssignedQuotesPolicy;
                    Update(CancellationReason);
                }
                else if (cid == (int)ModuleMaster.Assessments)
                {
                    CancellationReason.CancellationReasonID = cancellationreasonModel.CancellationReasonID;
                    CancellationReason.CancellationReasonName = cancellationreasonModel.CancellationReasonName;
                    // The forced flag is ModuleTestFlows, which is the flag the Assessments lookup
                    // reads.
                    CancellationReason.ModuleTestFlows = true;
                    CancellationReason.ModuleProcessing = cancellationreasonModel.ModuleProcessing;
                    CancellationReason.ModuleIssueTracker = cancellationreasonModel.ModuleIssueTracker;
                    CancellationReason.ModuleSales = cancellationreasonModel.ModuleSales;
                    CancellationReason.ModuleLeads = cancellationreasonModel.ModuleLeads;
                    CancellationReason.ModuleAdvisor = cancellationreasonModel.ModuleAdvisor;
                    CancellationReason.ModuleWebForms = cancellationreasonModel.ModuleWebForms;
                    CancellationReason.CommentRequired = cancellationreasonModel.CommentRequired;
                    CancellationReason.CreatedAt = cancellationreasonModel.CreatedAt;
                    CancellationReason.SecurityKeyID = cid;
                    CancellationReason.UpdatedAt = DateTime.Now;
                    CancellationReason.ShowInLeads = cancellationreasonModel.ShowInLeads;
                    CancellationReason.ShowInSales = cancellationreasonModel.ShowInSales;
                    CancellationReason.ShowInPages = cancellationreasonModel.ShowInPages;
                    CancellationReason.ShowInPolicy = cancellationreasonModel.ShowInPolicy;
                    CancellationReason.ShowInAssignedQuotesPolicy = cancellationreasonModel.ShowInAssignedQuotesPolicy;
                    Update(CancellationReason);
                }

                else if (cid == (int)ModuleMaster.LeadMaster)
                {
                    CancellationReason.CancellationReasonID = cancellationreasonModel.CancellationReasonID;
                    CancellationReason.CancellationReasonName = cancellationreasonModel.CancellationReasonName;
                    CancellationReason.ModuleProcessing = cancellationreasonModel.ModuleProcessing;
                    // Lead forces ModuleLeads but copies ModuleSales from the model, so a row can
                    // hold both flags and still appears once in each combined lead or sales
                    // lookup.
                    CancellationReason.ModuleLeads = true;
                    CancellationReason.ModuleTestFlows = cancellationreasonModel.ModuleTestFlows;
                    CancellationReason.ModuleSales = cancellationreasonModel.ModuleSales;
                    CancellationReason.ModuleAdvisor = cancellationreasonModel.ModuleAdvisor;
                    CancellationReason.ModuleIssueTracker = cancellationreasonModel.ModuleIssueTracker;
                    CancellationReason.CommentRequired = cancellationreasonModel.CommentRequired;
                    CancellationReason.ModuleWebForms = cancellationreasonModel.ModuleWebForms;
                    CancellationReason.CreatedAt = cancellationreasonModel.CreatedAt;
                    CancellationReason.SecurityKeyID = cid;
                    CancellationReason.UpdatedAt = DateTime.Now;
                    CancellationReason.ShowInLeads = cancellationreasonModel.ShowInLeads;
                    CancellationReason.ShowInSales = cancellationreasonModel.ShowInSales;
                    CancellationReason.ShowInPages = cancellationreasonModel.ShowInPages;
                    CancellationReason.ShowInPolicy = cancellationreasonModel.ShowInPolicy;
                    CancellationReason.ShowInAssignedQuotesPolicy = cancellationreasonModel.ShowInAssignedQuotesPolicy;
                    Update(CancellationReason);
                    // Only the lead and sales areas drop the cached lists. An update made under
                    // another area that changes ShowInLeads or ShowInSales leaves the cached lists
                    // as they were until they expire.
                    cacheProvider.Remove("GetAllLeadCancellationReason");
                    cacheProvider.Remove("GetAllSalesCancellationReason");
                }
                else if (cid == (int)ModuleMaster.IssueTracker)
                {
                    CancellationReason.CancellationReasonID = cancellationreasonModel.CancellationReasonID;
                    CancellationReason.CancellationReasonName = cancellationreasonModel.CancellationReasonName;
                    CancellationReason.ModuleProcessing = cancellationreasonModel.ModuleProcessing;
                    CancellationReason.ModuleLeads = cancellationreasonModel.ModuleLeads;
                    CancellationReason.ModuleTestFlows = cancellationreasonModel.ModuleTestFlows;
                    CancellationReason.ModuleAdvisor = cancellationreasonModel.ModuleAdvisor;
                    CancellationReason.ModuleSales = cancellationreasonModel.ModuleSales;
                    // IssueTracker forces ModuleIssueTracker true, keeping the row in the
                    // IssueTracker lookup.
                    CancellationReason.ModuleIssueTracker = true;
                    CancellationReason.ModuleWebForms = cancellationreasonModel.ModuleWebForms;
                    CancellationReason.CommentRequired = cancellationreasonModel.CommentRequired;
                    CancellationReason.CreatedAt = cancellationreasonModel.CreatedAt;
                    CancellationReason.SecurityKeyID = cid;
                    CancellationReason.UpdatedAt = DateTime.Now;
                    CancellationReason.ShowInLeads = cancellationreasonModel.ShowInLeads;
                    CancellationReason.ShowInSales = cancellationreasonModel.ShowInSales;
                    CancellationReason.ShowInPages = cancellationreasonModel.ShowInPages;
                    CancellationReason.ShowInPolicy = cancellationreasonModel.ShowInPolicy;
                    CancellationReason.ShowInAssignedQuotesPolicy = cancellationreasonModel.ShowInAssignedQuotesPolicy;
                    Update(CancellationReason);                    
                }
                else if (cid == (int)ModuleMaster.SalesMaster)
                {
                    CancellationReason.CancellationReasonID = cancellationreasonModel.CancellationReasonID;
                    CancellationReason.CancellationReasonName = cancellationreasonModel.CancellationReasonName;
                    CancellationReason.ModuleProcessing = cancellationreasonModel.ModuleProcessing;
                    CancellationReason.ModuleLeads = cancellationreasonModel.ModuleLeads;
                    CancellationReason.ModuleTestFlows = cancellationreasonModel.ModuleTestFlows;
                    CancellationReason.ModuleAdvisor = cancellationreasonModel.ModuleAdvisor;
                    CancellationReason.ModuleIssueTracker = cancellationreasonModel.ModuleIssueTracker;
                    // Sales forces ModuleSales true and, like the lead branch, removes both cached
                    // list keys after Update.
                    CancellationReason.ModuleSales = true;
                    CancellationReason.ModuleWebForms = cancellationreasonModel.ModuleWebForms;
                    CancellationReason.CommentRequired = cancellationreasonModel.CommentRequired;
                    CancellationReason.CreatedAt = cancellationreasonModel.CreatedAt;
                    CancellationReason.SecurityKeyID = cid;
                    CancellationReason.UpdatedAt = DateTime.Now;
                    CancellationReason.ShowInLeads = cancellationreasonModel.ShowInLeads;
                    CancellationReason.ShowInSales = cancellationreasonModel.ShowInSales;
                    CancellationReason.ShowInPages = cancellationreasonModel.ShowInPages;
                    CancellationReason.ShowInPolicy = cancellationreasonModel.ShowInPolicy;
                    CancellationReason.ShowInAssignedQuotesPolicy = cancellationreasonModel.ShowInAssignedQuotesPolicy;
                    Update(CancellationReason);
                    // The removals follow Update, so an exception thrown by Update skips them and
                    // leaves both cached lists as they were.
                    cacheProvider.Remove("GetAllLeadCancellationReason");
                    cacheProvider.Remove("GetAllSalesCancellationReason");
                }
               // True is returned for any cid, including one that matches no branch. In that case
               // the row was fetched but neither changed nor passed to Update.
               return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // The log text holds only the last entity's validation errors.
                string errorMessages = string.Empty;
                // The message is built the same way as in AddNewCancellationReason, so only the
                // last invalid entity's errors reach the log.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                         validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling error = new ErrorLogHandling();
                // The failure is logged under the UpdateCancellationReason label before the
                // exception goes back to the caller.
                error.SaveError("", "System", GetType().Name + "/" + "UpdateCancellationReason", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation failures are rethrown without being logged by
                // this method.
                throw ex;
            }
        }

        /// <summary>
        /// To Delete CancellationReason in the database      
        /// </summary>
        /// <param name="cancellationreasonId">CancellationReason Id</param>
        public bool DeleteCancellationReason(int cancellationreasonId)
        {

            try
            {
                // Delete is given the loaded entity, so the row is read first by id through GetBy.
                // A null result skips both Delete and the cache removals.
                CancellationReason CancellationReason = GetBy(cr => cr.CancellationReasonID == cancellationreasonId);
                if (CancellationReason != null)
                {
                    Delete(CancellationReason);
                    // Both cached lists are removed only when a row was actually deleted. A
                    // missing id changes nothing and still reports true.
                    cacheProvider.Remove("GetAllLeadCancellationReason");
                    cacheProvider.Remove("GetAllSalesCancellationReason");
                }
                return true;
            }
            catch (Exception exception)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", GetType().Name + "/" + "DeleteCancellationReason", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Delete Cancellation Reason");
                // Failures from GetBy or Delete are logged and rethrown. A return of true
                // therefore means the call completed, not that a row was removed.
                throw exception;
            }
        }

        /// <summary>
        /// Get by security id
        /// </summary>
        /// <param name="securityId"></param>
        /// <returns>List of CancellationReason</returns>
        public IList<CancellationReasonModel> GetAllCancellationReasonBySecurityId(int securityId)
        {
            try
            {

                // The list starts empty and is replaced inside whichever branch matches. Each
                // branch returns at once, so at most one query runs per call.
                List<CancellationReasonModel> list = new List<CancellationReasonModel>();
                if (securityId == (int)ModuleMaster.Processings)
                {
                    // Processings lists rows with ModuleProcessing true whatever their
                    // SecurityKeyID. A reason added under another area and later flagged for
                    // processing through an update therefore appears here.
                    list = (from cancellationreason in dataContext.CancellationReasons
                            where cancellationreason.ModuleProcessing == true
                            select new CancellationReasonModel()
                            {
                                CancellationReasonID = cancellationreason.CancellationReasonID,
                                CancellationReasonName = cancellationreason.CancellationReasonName,
                                ModuleProcessing = cancellationreason.ModuleProcessing,
                                ModuleLeads = cancellationreason.ModuleLeads,
                                ModuleAdvisor = cancellationreason.ModuleAdvisor,
                                ModuleIssueTracker = cancellationreason.ModuleIssueTracker,
                                ModuleTestFlows = cancellationreason.ModuleTestFlows,
                                ModuleSales = cancellationreason.ModuleSales,
                                CommentRequired = cancellationreason.CommentRequired,
                                SecurityKeyID = cancellationreason.SecurityKeyID,
                                ModuleWebForms = cancellationreason.ModuleWebForms,
                                CreatedAt = cancellationreason.CreatedAt,
                                UpdatedAt = cancellationreason.UpdatedAt,
                                ShowInLeads = cancellationreason.ShowInLeads,
                                ShowInSales = cancellationreason.ShowInSales,
                                ShowInPages = cancellationreason.ShowInPages,
                                ShowInAssignedQuotesPolicy = cancellationreason.ShowInAssignedQuotesPolicy,
                                ShowInPolicy = cancellationreason.ShowInPolicy
                            }).OrderBy(c => c.CancellationReasonName).ToList();
                    return list;
                }
                else if (securityId == (int)ModuleMaster.WebSite)
                {
                    // WebSite selects on ModuleWebForms, the same flag that add sets for this area
                    // and that update forces on.
                    list = (from cancellationreason in dataContext.CancellationReasons
                            where cancellationreason.ModuleWebForms == true
                            select new CancellationReasonModel()
                            {
                                CancellationReasonID = cancellationreason.CancellationReasonID,
                                CancellationReasonName = cancellationreason.CancellationReasonName,
                                ModuleProcessing = cancellationreason.ModuleProcessing,
                                ModuleLeads = cancellationreason.ModuleLeads,
                                ModuleSales = cancellationreason.ModuleSales,
                                ModuleAdvisor = cancellationreason.ModuleAdvisor,
                                SecurityKeyID = cancellationreason.SecurityKeyID,
                                CommentRequired = cancellationreason.CommentRequired,
                                ModuleWebForms = cancellationreason.ModuleWebForms,
                                CreatedAt = cancellationreason.CreatedAt,
                                UpdatedAt = cancellationreason.UpdatedAt,
                                ShowInLeads = cancellationreason.ShowInLeads,
                                ShowInSales = cancellationreason.ShowInSales,
                                ShowInPages = cancellationreason.ShowInPages,
                                ShowInAssignedQuotesPolicy = cancellationreason.ShowInAssignedQuotesPolicy,
                                ShowInPolicy = cancellationreason.ShowInPolicy
                            }).OrderBy(c => c.CancellationReasonName).ToList();
                    return list;
                }
                else if (securityId == (int)ModuleMaster.Assessments)
                {
                    // Assessments selects on ModuleTestFlows, matching the flag that add and
                    // update use for this area.
                    list = (from cancellationreason in dataContext.CancellationReasons
                            where cancellationreason.ModuleTestFlows == true
                            select new CancellationReasonModel()
                            {
                                CancellationReasonID = cancellationreason.CancellationReasonID,
                                CancellationReasonName = cancellationreason.CancellationReasonName,
                                ModuleProcessing = cancellationreason.ModuleProcessing,
                                SecurityKeyID = cancellationreason.SecurityKeyID,
                                CommentRequired = cancellationreason.CommentRequired,
                                ModuleLeads = cancellationreason.ModuleLeads,
                                ModuleAdvisor = cancellationreason.ModuleAdvisor,
                                ModuleWebForms = cancellationreason.ModuleWebForms,
                                ModuleSales = cancellationreason.ModuleSales,
                                CreatedAt = cancellationreason.CreatedAt,
                                UpdatedAt = cancellationreason.UpdatedAt,
                                ShowInLeads = cancellationreason.ShowInLeads,
                                ShowInSales = cancellationreason.ShowInSales,
                                ShowInPages = cancellationreason.ShowInPages,
                                ShowInAssignedQuotesPolicy = cancellationreason.ShowInAssignedQuotesPolicy,
                                ShowInPolicy = cancellationreason.ShowInPolicy
                            }).OrderBy(c => c.CancellationReasonName).ToList();
                    return list;
                }
                else if (securityId == (int)ModuleMaster.LeadMaster)
                {
                    // The lead area and the sales area list the same rows: any reason flagged for
                    // leads or for sales.
                    list = (from cancellationreason in dataContext.CancellationReasons
                            where (cancellationreason.ModuleLeads == true || cancellationreason.ModuleSales==true)
                            select new CancellationReasonModel()
                            {
                                CancellationReasonID = cancellationreason.CancellationReasonID,
                                CancellationReasonName = cancellationreason.CancellationReasonName,
                                ModuleProcessing = cancellationreason.ModuleProcessing,
                                SecurityKeyID = cancellationreason.SecurityKeyID,
                                CommentRequired = cancellationreason.CommentRequired,
                                ModuleLeads = cancellationreason.ModuleLeads,
                                ModuleAdvisor = cancellationreason.ModuleAdvisor,
                                ModuleWebForms = cancellationreason.ModuleWebForms,
                                ModuleSales = cancellationreason.ModuleSales,
                                CreatedAt = cancellationreason.CreatedAt,
                                UpdatedAt = cancellationreason.UpdatedAt,
                                ShowInLeads = cancellationreason.ShowInLeads,
                                ShowInSales = cancellationreason.ShowInSales,
                                ShowInPages = cancellationreason.ShowInPages,
                                ShowInAssignedQuotesPolicy = cancellationreason.ShowInAssignedQuotesPolicy,
                                ShowInPolicy = cancellationreason.ShowInPolicy
                            }).OrderBy(c => c.CancellationReasonName).ToList();
                    return list;
                }
                else if (securityId == (int)ModuleMaster.IssueTracker)
                {
                    // IssueTracker selects on ModuleIssueTracker alone, so a row appears here only
                    // if that flag is set, whichever area added it.
                    list = (from cancellationreason in dataContext.CancellationReasons
                            where cancellationreason.ModuleIssueTracker == true
                            select new CancellationReasonModel()
                            {
                                CancellationReasonID = cancellationreason.CancellationReasonID,
                                CancellationReasonName = cancellationreason.CancellationReasonName,
                                ModuleProcessing = cancellationreason.ModuleProcessing,
                                SecurityKeyID = cancellationreason.SecurityKeyID,
                                ModuleLeads = cancellationreason.ModuleLeads,
                                CommentRequired = cancellationreason.CommentRequired,
                                ModuleAdvisor = cancellationreason.ModuleAdvisor,
                                ModuleWebForms = cancellationreason.ModuleWebForms,
                                ModuleSales = cancellationreason.ModuleSales,
                                CreatedAt = cancellationreason.CreatedAt,
                                UpdatedAt = cancellationreason.UpdatedAt,
                                ShowInLeads = cancellationreason.ShowInLeads,
                                ShowInSales = cancellationreason.ShowInSales,
                                ShowInPages = cancellationreason.ShowInPages,
                                ShowInAssignedQuotesPolicy = cancellationreason.ShowInAssignedQuotesPolicy,
                                ShowInPolicy = cancellationreason.ShowInPolicy
                            }).OrderBy(c => c.CancellationReasonName).ToList();
                    return list;
                }
                else if (securityId == (int)ModuleMaster.SalesMaster)
                {
                    // This filter matches the lead branch, so switching between the two areas
                    // shows an identical list.
                    list = (from cancellationreason in dataContext.CancellationReasons
                            where (cancellationreason.ModuleSales == true || cancellationreason.ModuleLeads == true)
                            select new CancellationReasonModel()
                            {
                                CancellationReasonID = cancellationreason.CancellationReasonID,
                                CancellationReasonName = cancellationreason.CancellationReasonName,
                                ModuleProcessing = cancellationreason.ModuleProcessing,
                                SecurityKeyID = cancellationreason.SecurityKeyID,
                                ModuleLeads = cancellationreason.ModuleLeads,
                                CommentRequired = cancellationreason.CommentRequired,
                                ModuleAdvisor = cancellationreason.ModuleAdvisor,
                                ModuleWebForms = cancellationreason.ModuleWebForms,
                                ModuleSales = cancellationreason.ModuleSales,
                                CreatedAt = cancellationreason.CreatedAt,
                                UpdatedAt = cancellationreason.UpdatedAt,
                                ShowInLeads = cancellationreason.ShowInLeads,
                                ShowInSales = cancellationreason.ShowInSales,
                                ShowInPages = cancellationreason.ShowInPages,
                                ShowInAssignedQuotesPolicy = cancellationreason.ShowInAssignedQuotesPolicy,
                                ShowInPolicy = cancellationreason.ShowInPolicy
                            }).OrderBy(c => c.CancellationReasonName).ToList();
                    return list;
                }
                // This is reached only for an area with no branch above, and then the list is
                // empty.
                return list;
            }
            catch (Exception exception)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", GetType().Name + "/" + "GetAllCancellationReasonBySecurityId", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Cancellation Reason By Security Id");
                // Unlike GetAllCancellationReason, a failure here is logged and then rethrown, so
                // callers see the exception.
                throw exception;
            }
        }

        /// <summary>
        /// Example: given rows (id 5, SecurityKeyID 3, "Moved") and (id 9, SecurityKeyID 3,
        /// "Moved"), a call with id 5, mid 3 and "Moved" finds row 9 and returns true. A call with
        /// id 5, mid 4 and "Moved" returns false, because the other area's rows are not compared.
        /// </summary>
        public bool IsCancellationReasonNameExists(int cancellationreasonId, int mid, string cancellationreasonname)
        {
            try
            {
                if (mid == (int)ModuleMaster.Processings)
                {
                    // A name counts as taken only when another row (a different id) in the same
                    // SecurityKeyID has exactly the same name. Pass the reason's own id on update
                    // so that it does not clash with itself. Pass an id no row has, such as 0 if
                    // ids start at 1, on add. Whether case or trailing spaces matter depends on
                    // the database collation.
                    return GetifAny(cr => cr.CancellationReasonID != cancellationreasonId && cr.SecurityKeyID == mid && cr.CancellationReasonName == cancellationreasonname);
                }
                else if (mid == (int)ModuleMaster.WebSite)
                {
                    return GetifAny(cr => cr.CancellationReasonID != cancellationreasonId && cr.SecurityKeyID == mid && cr.CancellationReasonName == cancellationreasonname);
                }
                else if (mid == (int)ModuleMaster.Assessments)
                {
                    return GetifAny(cr => cr.CancellationReasonID != cancellationreasonId && cr.SecurityKeyID == mid && cr.CancellationReasonName == cancellationreasonname);
                }
                else if (mid == (int)ModuleMaster.LeadMaster)
                {
                    // Because the test is limited to SecurityKeyID, a lead reason and a sales
                    // reason may share a name even though the lead and sales lookups list them
                    // side by side.
                    return GetifAny(cr => cr.CancellationReasonID != cancellationreasonId && cr.SecurityKeyID == mid && cr.CancellationReasonName == cancellationreasonname);
                }
                else if (mid == (int)ModuleMaster.SalesMaster)
                {
                    return GetifAny(cr => cr.CancellationReasonID != cancellationreasonId && cr.SecurityKeyID == mid && cr.CancellationReasonName == cancellationreasonname);
                }
                // Every area, including ones not named above, applies the same same-area,
                // different-id, same-name rule.
                return GetifAny(cr => cr.CancellationReasonID != cancellationreasonId && cr.SecurityKeyID == mid && cr.CancellationReasonName == cancellationreasonname);
            }
            catch (Exception exception)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", GetType().Name + "/" + "IsCancellationReasonNameExists", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Is Cancellation Reason Name Exists Or Not");
                // The failure is logged and rethrown, so a caller never receives false for a check
                // that did not run.
                throw exception;
            }
        }
        //For Lead
        public IList<CancellationReasonModel> GetAllLeadCancellationReason()
        {
            try
            {
              
                List<CancellationReasonModel> list = new List<CancellationReasonModel>();
                string functionName = "";
                // The switches only govern storing a new result. A value already in the cache is
                // still returned by the IsSet check below, even when caching has since been
                // disabled.
                bool isDisable = CommanMethods.IsDisableCache();
                string CacheMethod = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                functionName = "GetAllLeadCancellationReason";

                //if already exists inside cache then return
                if (cacheProvider.IsSet(functionName))
                {
                    // A hit skips the database entirely, so rows changed by anything other than
                    // this class's add, update and delete stay unseen until the entry expires.
                    list = (List<CancellationReasonModel>)cacheProvider.Get(functionName);
                    return list;
                }

                // The filter is ShowInLeads, not ModuleLeads. A reason enters this list by its
                // display flag, whichever area it was added under.
                list = (from cancellationreason in dataContext.CancellationReasons
                        where cancellationreason.ShowInLeads == true
                        select new CancellationReasonModel()
                        {
                            CancellationReasonID = cancellationreason.CancellationReasonID,
                            CancellationReasonName = cancellationreason.CancellationReasonName,
                            ModuleProcessing = cancellationreason.ModuleProcessing,
                            ModuleLeads = cancellationreason.ModuleLeads,
                            CommentRequired = cancellationreason.CommentRequired,
                            ModuleAdvisor = cancellationreason.ModuleAdvisor,
                            ModuleTestFlows = cancellationreason.ModuleTestFlows,
                            ModuleIssueTracker = cancellationreason.ModuleIssueTracker,
                            ModuleSales = cancellationreason.ModuleSales,
                            SecurityKeyID = cancellationreason.SecurityKeyID,
                            ModuleWebForms = cancellationreason.ModuleWebForms,
                            CreatedAt = cancellationreason.CreatedAt,
                            UpdatedAt = cancellationreason.UpdatedAt,
                            ShowInLeads = cancellationreason.ShowInLeads,
                            ShowInSales = cancellationreason.ShowInSales,
                            ShowInPages = cancellationreason.ShowInPages,
                            ShowInAssignedQuotesPolicy = cancellationreason.ShowInAssignedQuotesPolicy,
                            ShowInPolicy = cancellationreason.ShowInPolicy,
                        }).OrderBy(c => c.CancellationReasonName).ToList();
                //Save in cache if not exists inside cache
                if (!isDisable)
                {
                    // "DisableCacheByKey" is matched case-insensitively as a substring. Because
                    // "GetAllLeadCancellationReason" is contained in
                    // "GetAllLeadCancellationReasonByLeadSourceChannelId", listing the longer name
                    // also disables caching here. The global switch from IsDisableCache and the
                    // per-key list must both allow caching before the list is stored.
                    if (!CacheMethod.ToLower().Contains(functionName.ToLower()))
                    {
                        // The list is stored under the fixed key that the lead and sales writes
                        // and deletes remove, which is how those writes make the next call reload
                        // from the database.
                        cacheProvider.Set(functionName, list, 1440);
                    }
                }
               return list;
                
            }
            catch (Exception exception)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", GetType().Name + "/" + "GetAllLeadCancellationReason", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Lead Cancellation Reason");
                // The failure is logged and rethrown, and nothing is stored in the cache for this
                // call.
                throw exception;
            }
        }
        //For Sales
        public IList<CancellationReasonModel> GetAllSalesCancellationReason()
        {
            try
            {

                List<CancellationReasonModel> list = new List<CancellationReasonModel>();
                string functionName = "";
                // The same global switch and per-key setting as in the lead list decide whether
                // the result is stored. Both are read before the cache lookup.
                bool isDisable = CommanMethods.IsDisableCache();
                string CacheMethod = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                functionName = "GetAllSalesCancellationReason";

                //if already exists inside cache then return
                if (cacheProvider.IsSet(functionName))
                {
                    // A cached sales list is returned as is, without checking the database for
                    // rows changed since it was stored.
                    list = (List<CancellationReasonModel>)cacheProvider.Get(functionName);
                    return list;
                }

                // The filter is ShowInSales alone. A row with both ShowInLeads and ShowInSales
                // true appears in both cached lists, which is why lead and sales writes remove
                // both keys.
                list = (from cancellationreason in dataContext.CancellationReasons
                        where cancellationreason.ShowInSales == true
                        select new CancellationReasonModel()
                        {
                            CancellationReasonID = cancellationreason.CancellationReasonID,
                            CancellationReasonName = cancellationreason.CancellationReasonName,
                            ModuleProcessing = cancellationreason.ModuleProcessing,
                            ModuleLeads = cancellationreason.ModuleLeads,
                            CommentRequired = cancellationreason.CommentRequired,
                            ModuleAdvisor = cancellationreason.ModuleAdvisor,
                            ModuleTestFlows = cancellationreason.ModuleTestFlows,
                            ModuleIssueTracker = cancellationreason.ModuleIssueTracker,
                            ModuleSales = cancellationreason.ModuleSales,
                            SecurityKeyID = cancellationreason.SecurityKeyID,
                            ModuleWebForms = cancellationreason.ModuleWebForms,
                            CreatedAt = cancellationreason.CreatedAt,
                            UpdatedAt = cancellationreason.UpdatedAt,
                            ShowInLeads = cancellationreason.ShowInLeads,
                            ShowInSales = cancellationreason.ShowInSales,
                            ShowInPages = cancellationreason.ShowInPages,
                            ShowInAssignedQuotesPolicy = cancellationreason.ShowInAssignedQuotesPolicy,
                            ShowInPolicy = cancellationreason.ShowInPolicy,
                        }).OrderBy(c => c.CancellationReasonName).ToList();
                //Save in cache if not exists inside cache
                if (!isDisable)
                {
                    // The sales key is not a substring of the lead keys, but any longer setting
                    // entry that contains "GetAllSalesCancellationReason" still disables caching
                    // here.
                    if (!CacheMethod.ToLower().Contains(functionName.ToLower()))
                    {
                        // The key matches the one removed by AddNewCancellationReason,
                        // UpdateCancellationReason and DeleteCancellationReason.
                        cacheProvider.Set(functionName, list, 1440);
                    }
                }
                return list;

            }
            catch (Exception exception)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", GetType().Name + "/" + "GetAllSalesCancellationReason", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Sales Cancellation Reason");
                // The failure is logged and rethrown, leaving any earlier cached sales list in
                // place.
                throw exception;
            }
        }

        /// <summary>
        /// This lists the lead reasons that the stored procedure returns for one source channel,
        /// sorted by name in memory. The result is cached per channel for a day.
        /// </summary>
        public IList<CancellationReasonModel> GetAllLeadCancellationReasonByLeadSourceChannelId(int LeadSourceChannelId)
        {
            try
            {
               
                List<CancellationReasonModel> list = new List<CancellationReasonModel>();
                string functionName = "";
                bool isDisable = CommanMethods.IsDisableCache();
                string CacheMethod = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // The cache key carries the channel id, so each channel gets its own cache entry.
                // For example, channel 7 uses
                // "GetAllLeadCancellationReasonByLeadSourceChannelId_7". Add, update and delete
                // remove only the two plain lead and sales keys, so these per-channel entries stay
                // until they expire.
                functionName = "GetAllLeadCancellationReasonByLeadSourceChannelId_" + LeadSourceChannelId;
                //if already exists inside cache then return
                if (cacheProvider.IsSet(functionName))
                {
                    // Each channel id is looked up under its own key, so a hit for one channel
                    // says nothing about the others.
                    list = (List<CancellationReasonModel>)cacheProvider.Get(functionName);
                    return list;
                }

                // The stored procedure's rows are materialized as CancellationReason entities, so
                // its result columns must match that entity's mapped columns. The channel id is
                // passed as parameter @p0 rather than joined into the SQL text.
                var cancellationReasons = this.dataContext.CancellationReasons.SqlQuery("dbo.GetAllLeadCancellationReasonByLeadSourceChannelId @p0", LeadSourceChannelId);
                // The procedure runs when ToList enumerates cancellationReasons. Unlike the LINQ
                // projections above, DbSet.SqlQuery returns entities that the context tracks, and
                // the projection and sort then run in memory over them.
                list = cancellationReasons.Select(cancellationreason => new CancellationReasonModel()
                {
                    CancellationReasonID = cancellationreason.CancellationReasonID,
                    CancellationReasonName = cancellationreason.CancellationReasonName,
                    ModuleProcessing = cancellationreason.ModuleProcessing,
                    ModuleLeads = cancellationreason.ModuleLeads,
                    CommentRequired = cancellationreason.CommentRequired,
                    ModuleAdvisor = cancellationreason.ModuleAdvisor,
                    ModuleTestFlows = cancellationreason.ModuleTestFlows,
                    ModuleIssueTracker = cancellationreason.ModuleIssueTracker,
                    ModuleSales = cancellationreason.ModuleSales,
                    SecurityKeyID = cancellationreason.SecurityKeyID,
                    ModuleWebForms = cancellationreason.ModuleWebForms,
                    CreatedAt = cancellationreason.CreatedAt,
                    UpdatedAt = cancellationreason.UpdatedAt,
                    ShowInLeads = cancellationreason.ShowInLeads,
                    ShowInSales = cancellationreason.ShowInSales,
                    ShowInPages = cancellationreason.ShowInPages,
                    ShowInAssignedQuotesPolicy = cancellationreason.ShowInAssignedQuotesPolicy,
                    ShowInPolicy = cancellationreason.ShowInPolicy
                }).OrderBy(c => c.CancellationReasonName).ToList();
                //Save in cache if not exists inside cache
                if (!isDisable)
                {
                    // The test is a case-insensitive substring match against the whole
                    // "DisableCacheByKey" setting. A setting that contains
                    // "GetAllLeadCancellationReasonByLeadSourceChannelId" therefore disables
                    // caching for every channel id. A missing setting makes CacheMethod null, and
                    // ToLower then throws.
                    if (!CacheMethod.ToLower().Contains(functionName.ToLower()))
                    {
                        // The list is cached for 1440, which in minutes is one day. Cache hits
                        // return this same list instance, so a caller that changes it changes what
                        // later callers receive.
                        cacheProvider.Set(functionName, list, 1440);
                    }
                }
                return list;

            }
            catch (Exception exception)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", GetType().Name + "/" + "GetAllLeadCancellationReasonByLeadSourceChannelId", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at GetAllLeadCancellationReasonByLeadSourceChannelId");
                // The failure is logged under this method's name and rethrown, and no per-channel
                // entry is stored.
                throw exception;
            }
        }

    }
}
