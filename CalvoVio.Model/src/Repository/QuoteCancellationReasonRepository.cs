/*
 * Records why a quote was cancelled and adds that event to the quote's interaction history. Each
 * public method copies a QuoteCancellationReasonModel onto a QuoteCancellationReason entity and
 * looks up the reason's display name in CancellationReasons, writing it back into the model. It
 * then stages a QuoteInteraction carrying the comment, reason name, status and reminder date.
 * Before SaveChanges on the shared dataContext, it evicts that quote's cached interaction list so
 * later reads reload it. The external-page variant also deactivates the security token keyed by
 * the quote version ID, and every method logs failures through ErrorLogHandling and rethrows them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Transactions;
using CalvoVio.DAL.Entity;
using CalvoVio.DAL;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Helper;
using System.Data.Entity.Validation;
using CalvoVio.ErrorHanddling;


namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for cancellation-reason rows that inherits dataContext, AddNew and Update from
    /// BaseRepository and works against CalvoVioDBContext.
    /// </summary>
    public class QuoteCancellationReasonRepository : BaseRepository<QuoteCancellationReason, CalvoVioDBContext>, IQuoteCancellationReasonRepository
    {

        /// <summary>
        /// Each repository instance gets its own provider, and the methods use it only to evict
        /// keys of the form "GetAllQuoteInteraction_" plus a QuoteID.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();

        /// <summary>
        /// Creates a cancellation-reason row and a matching interaction entry for the same quote,
        /// then returns the cancellation row's ID as it stands after SaveChanges.
        /// </summary>
        public int AddQuoteCancellationReason(QuoteCancellationReasonModel quoteCancellationReasonModel)
        {
            try
            {
                var quoteCancellationReason = new QuoteCancellationReason();
                quoteCancellationReason.QuoteCancellationReasonID = quoteCancellationReasonModel.QuoteCancellationReasonID;
                quoteCancellationReason.CancellationComment = quoteCancellationReasonModel.CancellationComment;
                quoteCancellationReason.QuoteID = quoteCancellationReasonModel.QuoteID;                                        
                quoteCancellationReason.QualityQuote = quoteCancellationReasonModel.QualityQuote;
                quoteCancellationReason.CreatedUser = quoteCancellationReasonModel.CreatedUser;
                // The timestamp comes from the server's local clock, not UTC, and whatever
                // CreatedAt the model carries is ignored.
                quoteCancellationReason.CreatedAt = DateTime.Now;
                quoteCancellationReason.UpdatedUser = quoteCancellationReasonModel.UpdatedUser;
                quoteCancellationReason.CancellationReasonID = quoteCancellationReasonModel.CancellationReasonID;
                AddNew(quoteCancellationReason);

                // FirstOrDefault returns null for an unknown CancellationReasonID, so reading the
                // name throws; the general catch below logs that exception and rethrows it. The
                // name is written into the caller's model so the interaction row can store
                // readable text instead of the ID.
                quoteCancellationReasonModel.CancellationReasonName = dataContext.CancellationReasons.FirstOrDefault(cancellationReasonobj => cancellationReasonobj.CancellationReasonID == quoteCancellationReasonModel.CancellationReasonID).CancellationReasonName;

                CalvoVio.DAL.Entity.QuoteInteraction quoteInt = new CalvoVio.DAL.Entity.QuoteInteraction();

                // The interaction ID is taken from the model as given, so the caller decides what
                // value this new row gets.
                quoteInt.QuoteInteractionID = quoteCancellationReasonModel.QuoteInteractionID;
                quoteInt.QuoteID = quoteCancellationReasonModel.QuoteID;
                quoteInt.Remarks = quoteCancellationReasonModel.CancellationComment;
                quoteInt.CancellationReasonName = quoteCancellationReasonModel.CancellationReasonName;
                quoteInt.Status = quoteCancellationReasonModel.Status;
                quoteInt.ReminderDate = quoteCancellationReasonModel.ReminderDate;
                quoteInt.CreatedUser = quoteCancellationReasonModel.CreatedUser;
                quoteInt.UpdatedUser = quoteCancellationReasonModel.UpdatedUser;
                quoteInt.CreatedAt = DateTime.Now;

                dataContext.QuoteInteractions.Add(quoteInt);

                // For a QuoteID of 17 the key is "GetAllQuoteInteraction_17", the per-quote entry
                // that holds that quote's interaction list.
                string flagName = "GetAllQuoteInteraction_" + quoteInt.QuoteID;
               
                // The eviction happens before SaveChanges, so the cache entry is already gone even
                // when the save below fails, and the next read reloads from the database.
                cacheProvider.Remove(flagName);
                
                // This single call writes the staged interaction, along with any changes AddNew
                // left pending on the context.
                dataContext.SaveChanges();

                return quoteCancellationReason.QuoteCancellationReasonID;
            }
            catch (DbEntityValidationException dbEx)
            {
                // The message is built from EF's per-entity validation results, giving the entity
                // type, its state and one line per failing property.
                string errorMessages = string.Empty;

                foreach (DbEntityValidationResult validationError in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationError.Entry.Entity.GetType().Name, validationError.Entry.State);
                    foreach (DbValidationError err in validationError.ValidationErrors)
                    {

                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", err.PropertyName, err.ErrorMessage);
                    }
                }


                // The details go to the error log under this method's name with the user field
                // blank and "System" as the source; the original exception is then thrown again to
                // the caller.
                ErrorLogHandling eLogHandle = new ErrorLogHandling();
                eLogHandle.SaveError("", "System", "QuoteCancellationReasonRepository/AddQuoteCancellationReason", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                throw dbEx;
            }
            catch (Exception e)
            {
                // Non-validation failures, including the null reason lookup above, are logged with
                // a fixed description and rethrown.
                ErrorLogHandling eLogHandle = new ErrorLogHandling();
                eLogHandle.SaveError("", "System", "QuoteCancellationReasonRepository/AddQuoteCancellationReason", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Add Quote Cancellation Reason");


                throw e;
            }

        }

        /// <summary>
        /// Overwrites an existing cancellation-reason row from the model and appends a new
        /// interaction entry. It returns the row's ID, or 0 when no row has the model's
        /// QuoteCancellationReasonID, in which case nothing is written and no cache key is evicted.
        /// </summary>
        public int UpdateQuoteCancellationReason(QuoteCancellationReasonModel quoteCancellationReasonModel)
        {

            try
            {
                var quoteCancellationReason = dataContext.QuoteCancellationReasons.FirstOrDefault(c => c.QuoteCancellationReasonID == quoteCancellationReasonModel.QuoteCancellationReasonID);

                if (quoteCancellationReason != null)
                {
                    {
                        quoteCancellationReason.QuoteCancellationReasonID = quoteCancellationReasonModel.QuoteCancellationReasonID;
                        quoteCancellationReason.CancellationComment = quoteCancellationReasonModel.CancellationComment;
                        quoteCancellationReason.QuoteID = quoteCancellationReasonModel.QuoteID;
                        quoteCancellationReason.QualityQuote = quoteCancellationReasonModel.QualityQuote;
                        // CreatedUser is overwritten from the model on every update, while
                        // CreatedAt keeps its stored value.
                        quoteCancellationReason.CreatedUser = quoteCancellationReasonModel.CreatedUser;
                        quoteCancellationReason.UpdatedAt = DateTime.Now;
                        quoteCancellationReason.UpdatedUser = quoteCancellationReasonModel.UpdatedUser;
                        quoteCancellationReason.CancellationReasonID = quoteCancellationReasonModel.CancellationReasonID;
                        
                    }

                    // Update comes from BaseRepository and runs before the name lookup and the
                    // interaction insert below.
                    Update(quoteCancellationReason);

                    // As in the add path, an unmatched CancellationReasonID throws here and is
                    // logged by the general catch.
                    quoteCancellationReasonModel.CancellationReasonName = dataContext.CancellationReasons.FirstOrDefault(cancellationReasonobj => cancellationReasonobj.CancellationReasonID == quoteCancellationReasonModel.CancellationReasonID).CancellationReasonName;


                    //insert into quote Interaction.....

                    CalvoVio.DAL.Entity.QuoteInteraction quoteInt = new CalvoVio.DAL.Entity.QuoteInteraction();

                    // Every update adds a new interaction row instead of editing an earlier one,
                    // so the quote's history keeps each change to the reason.
                    quoteInt.QuoteInteractionID = quoteCancellationReasonModel.QuoteInteractionID;
                    quoteInt.QuoteID = quoteCancellationReasonModel.QuoteID;
                    quoteInt.Remarks = quoteCancellationReasonModel.CancellationComment;
                    quoteInt.CancellationReasonName = quoteCancellationReasonModel.CancellationReasonName;
                    quoteInt.Status = quoteCancellationReasonModel.Status;
                    quoteInt.ReminderDate = quoteCancellationReasonModel.ReminderDate;
                    quoteInt.CreatedUser = quoteCancellationReasonModel.CreatedUser;
                    quoteInt.UpdatedUser = quoteCancellationReasonModel.UpdatedUser;
                    quoteInt.CreatedAt = DateTime.Now;

                    dataContext.QuoteInteractions.Add(quoteInt);

                    string flagName = "GetAllQuoteInteraction_" + quoteInt.QuoteID;

                    cacheProvider.Remove(flagName);

                    dataContext.SaveChanges();

                    return quoteCancellationReason.QuoteCancellationReasonID;
                }
                else
                {
                    // 0 tells the caller the lookup found no row, and is kept apart from the ID
                    // returned after a successful save.
                    return 0;
                }
            }
            catch (DbEntityValidationException dbEx)
            {
                // The same validation-message layout as the add method, logged under the update
                // method's name.
                string errorMessages = string.Empty;

                foreach (DbEntityValidationResult validationError in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationError.Entry.Entity.GetType().Name, validationError.Entry.State);
                    foreach (DbValidationError err in validationError.ValidationErrors)
                    {

                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", err.PropertyName, err.ErrorMessage);
                    }
                }


                ErrorLogHandling eLogHandle = new ErrorLogHandling();
                eLogHandle.SaveError("", "System", "QuoteCancellationReasonRepository/UpdateQuoteCancellationReason", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                throw dbEx;
            }
            catch (Exception e)
            {
                ErrorLogHandling eLogHandle = new ErrorLogHandling();
                eLogHandle.SaveError("", "System", "QuoteCancellationReasonRepository/UpdateQuoteCancellationReason", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Update Quote Cancellation Reason");


                throw e;
            }


        }

        /// <summary>
        /// Same steps as AddQuoteCancellationReason, plus deactivating the security token tied to
        /// quoteVersionID, so a cancellation entered from the external page also switches off that
        /// token.
        /// </summary>
        public int AddExternalPageQuoteCancellationReason(QuoteCancellationReasonModel quoteCancellationReasonModel,int quoteVersionID)
        {


            try
            {
                var quoteCancellationReason = new QuoteCancellationReason();
                quoteCancellationReason.QuoteCancellationReasonID = quoteCancellationReasonModel.QuoteCancellationReasonID;
                quoteCancellationReason.CancellationComment = quoteCancellationReasonModel.CancellationComment;
                quoteCancellationReason.QuoteID = quoteCancellationReasonModel.QuoteID;
                quoteCancellationReason.QualityQuote = quoteCancellationReasonModel.QualityQuote;
                quoteCancellationReason.CreatedUser = quoteCancellationReasonModel.CreatedUser;
                quoteCancellationReason.CreatedAt = DateTime.Now;
                quoteCancellationReason.UpdatedUser = quoteCancellationReasonModel.UpdatedUser;
                quoteCancellationReason.CancellationReasonID = quoteCancellationReasonModel.CancellationReasonID;
                AddNew(quoteCancellationReason);

                quoteCancellationReasonModel.CancellationReasonName = dataContext.CancellationReasons.FirstOrDefault(cancellationReasonobj => cancellationReasonobj.CancellationReasonID == quoteCancellationReasonModel.CancellationReasonID).CancellationReasonName;

                CalvoVio.DAL.Entity.QuoteInteraction quoteInt = new CalvoVio.DAL.Entity.QuoteInteraction();

                quoteInt.QuoteInteractionID = quoteCancellationReasonModel.QuoteInteractionID;
                quoteInt.QuoteID = quoteCancellationReasonModel.QuoteID;
                quoteInt.Remarks = quoteCancellationReasonModel.CancellationComment;
                quoteInt.CancellationReasonName = quoteCancellationReasonModel.CancellationReasonName;
                quoteInt.Status = quoteCancellationReasonModel.Status;
                quoteInt.ReminderDate = quoteCancellationReasonModel.ReminderDate;
                quoteInt.CreatedUser = quoteCancellationReasonModel.CreatedUser;
                quoteInt.UpdatedUser = quoteCancellationReasonModel.UpdatedUser;
                quoteInt.CreatedAt = DateTime.Now;

                dataContext.QuoteInteractions.Add(quoteInt);

                // Same per-quote key as the other methods, evicted here before the token is looked
                // up and before saving.
                string flagName = "GetAllQuoteInteraction_" + quoteInt.QuoteID;

                cacheProvider.Remove(flagName);

              
                // Tokens are matched on KeyValue as text, so a version ID of 42 is looked up as
                // the string "42".
                string newquoteversionID = Convert.ToString(quoteVersionID);
                var transcationTokken = dataContext.SecurityTokens.FirstOrDefault(c => c.KeyValue == newquoteversionID);
                // When no token has that KeyValue, the cancellation is still recorded and only the
                // deactivation is skipped.
                if (transcationTokken != null)
                {
                    // The token row is only marked inactive, not deleted, and the change takes
                    // effect when SaveChanges below writes it.
                    transcationTokken.IsActive = false;
                }
                // The token change and the staged interaction are written by this one call.
                dataContext.SaveChanges();

                return quoteCancellationReason.QuoteCancellationReasonID;
            }
            catch (DbEntityValidationException dbEx)
            {
                string errorMessages = string.Empty;

                foreach (DbEntityValidationResult validationError in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationError.Entry.Entity.GetType().Name, validationError.Entry.State);
                    foreach (DbValidationError err in validationError.ValidationErrors)
                    {

                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", err.PropertyName, err.ErrorMessage);
                    }
                }


                ErrorLogHandling eLogHandle = new ErrorLogHandling();
                // Validation errors are logged under the external-page method's name so they can
                // be told apart from the plain add path.
                eLogHandle.SaveError("", "System", "QuoteCancellationReasonRepository/AddExternalPageQuoteCancellationReason", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                throw dbEx;
            }
            catch (Exception e)
            {
                ErrorLogHandling eLogHandle = new ErrorLogHandling();
                // Any other failure, such as an unknown reason ID, is logged with its own fixed
                // description and rethrown to the external-page caller.
                eLogHandle.SaveError("", "System", "QuoteCancellationReasonRepository/AddExternalPageQuoteCancellationReason", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Add External Page Quote Cancellation Reason");

                throw e;
            }

        }
        
    }
}
