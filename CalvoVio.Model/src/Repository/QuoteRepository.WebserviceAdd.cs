/*
 * Stores and checks quotes: status helpers read the Status table or mark a quote final, and a
 * web-service entry point validates a request and inserts a quote together with its response-code
 * mappings. The first four methods log any exception through ErrorLogHandling under the method's
 * route name and then rethrow it. AddNewQuoteForWebservice catches exceptions and reports every
 * outcome in a ResponseQuoteWebserviceModel. Its ErrorType is empty on success, "Custom" for a
 * rejected request and "System" for a caught exception. The insert runs inside a TransactionScope
 * that is completed only on the success path, so an early return after the quote was added leaves
 * the scope uncompleted and rolls back what was enlisted in it. Queries here run against the
 * inherited dataContext, while UpdateFinalQuote takes its status list from a separate
 * StatusRepository instance.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Linq;
using System.Web;
using System.Data.Entity;
using System.Data.Entity.Validation;
using CalvoVio.Model.Helper;
using System.Data;
using System.Data.SqlClient;

namespace CalvoVio.Model.Repository
{
    public partial class QuoteRepository : BaseRepository<Quote, CalvoVioDBContext>,IQuoteRepository
    {
        #region "Methods"

        /// <summary>
        /// Update the final quote
        /// </summary>
        /// <param name="quoteId"></param>
        /// <returns></returns>
        public bool UpdateFinalQuote(int quoteId)
        {
            // Either returns true or throws, because every exception is logged and rethrown, so
            // callers never receive false from this method.
            try
            {
                // If no quote has this id, quoteModel is null and the assignments below raise an
                // exception that reaches the general catch.
                Quote quoteModel = dataContext.Quotes.FirstOrDefault(q => q.QuoteID == quoteId);

                StatusRepository statusRepository = new StatusRepository();
                // Takes the first status that is active, successful and final at once; when
                // several qualify, the order GetAllQuoteStatusses returns decides. If none
                // qualifies, statusModel is null and the next line throws into the general catch.
                StatusModel statusModel = statusRepository.GetAllQuoteStatusses().Where(s => s.IsActive == true && s.IsSuccesful == true && s.IsFinal == true).FirstOrDefault();

                // The quote gets that status, the final flag, the session user and the current
                // local time before Update is called.
                quoteModel.StatusID = Convert.ToInt32(statusModel.Id);
                quoteModel.IsFinalQuote = true;
                quoteModel.UpdatedUser = SessionHelper.UserID;
                quoteModel.UpdatedAt = DateTime.Now;

                Update(quoteModel);

                return true;
            }
            catch (DbEntityValidationException e)
            {
                // Builds readable detail for the log, with a header naming the entity type and its
                // state, then one line per failing property and its message.
                string exceptionMessage = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    exceptionMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        exceptionMessage = exceptionMessage + Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuoteRepository/UpdateFinalQuote", e.StackTrace.ToString(), e.Message.ToString(), exceptionMessage);
                throw e;
            }
            catch (Exception ex)
            {
                // Any other failure is logged with a fixed description and the method's route
                // name, then rethrown to the caller.
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuoteRepository/UpdateFinalQuote", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Final Quote");
                throw ex;
            }
        }

        /// <summary>
        /// Get Quote Email By RelationID
        /// </summary>
        /// <param name="relationId"></param>
        /// <returns></returns>
        public QuoteModel GetQuoteEmailByRelationID(Int32 relationId)
        {
            // relationId is compared against QuoteID, not RelationID. The method resolves a quote
            // first, then follows that quote's RelationID to the relation's email address.
            try
            {
                Quote quoteModel = dataContext.Quotes.Where(r => r.QuoteID == relationId).FirstOrDefault();

                // A null RelationID converts to 0, and the relation query then runs with 0. A
                // missing quote makes this dereference throw into the catch instead.
                int rId = Convert.ToInt32(quoteModel.RelationID);

                // Projects only RelationID and EmailAddress into a new QuoteModel; the result is
                // null when no relation has that id.
                return dataContext.Relations.Where(r => r.RelationID == rId)
                                           .Select(r => new QuoteModel
                                           {
                                               RelationID = r.RelationID,
                                               EmailAddress = r.EmailAddress,
                                           }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuoteRepository/GetQuoteEmailByRelationID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Quote Email By Relation ID");
                throw ex;
            }
        }

        /// <summary>
        /// Get Quote is successfully and is final
        /// </summary>
        /// <param name="statusId"></param>
        /// <returns></returns>
        public bool QuoteStatusIsFinalAndIsSuccesful(Int32 statusId)
        {
            try
            {
                // Only statuses flagged for the sales module are considered. An id that does not
                // exist, or that belongs to a non-sales status, leaves statusModel null, and the
                // return below throws into the catch, which logs and rethrows.
                Status statusModel = dataContext.Status.Where(s => s.Id == statusId && s.ModuleSales == true).FirstOrDefault();

                // True only when the status is both final and successful; for example, a final but
                // unsuccessful status gives false.
                return (statusModel.IsFinal && statusModel.IsSuccesful);
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuoteRepository/QuoteStatusIsFinalAndIsSuccesful", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Quote Status Is Final And Is successfully");
                throw ex;
            }
        }

        /// <summary>
        /// Get Quote is final
        /// </summary>
        /// <param name="statusId"></param>
        /// <returns></returns>
        public bool QuoteStatusIsFinal(Int32 statusId)
        {
            try
            {
                // Uses the same sales-module lookup as QuoteStatusIsFinalAndIsSuccesful but
                // ignores IsSuccesful, so a final unsuccessful status returns true here.
                Status statusModel = dataContext.Status.Where(s => s.Id == statusId && s.ModuleSales == true).FirstOrDefault();
                return statusModel.IsFinal;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "QuoteRepository/QuoteStatusIsFinal", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Quote Status Is Final And Is successfully");
                throw ex;
            }
        }

        /// <summary>
        /// Add new Quote for Web service
        /// </summary>
        /// <param name="requestquoteModel"></param>
        /// <param name="UserId"></param>
        /// <returns></returns>
        public ResponseQuoteWebserviceModel AddNewQuoteForWebservice(RequestQuoteModel requestquoteModel, int UserId)
        {
            // One response object is filled and returned on every path, and it always echoes the
            // request's EmailAddress back to the caller.
            ResponseQuoteWebserviceModel responseQuoteWebserviceModel = new ResponseQuoteWebserviceModel();
            ErrorLogHandling errorLogHandling = new ErrorLogHandling();
            // Mapping rows for the response codes are written through this repository while the
            // transaction scope below is open.
            ISourceRecordMappingRepository _sourceRecordMappingRepository = new SourceRecordMappingRepository();

            try
            {
                // Default TransactionScope. Only the success path calls Complete, so any return
                // after AddNew, and any exception leaving the block, disposes the scope
                // uncompleted. For example, with a bad third response code, the quote and the
                // first two mappings are not kept, as far as they were enlisted in the scope.
                using (System.Transactions.TransactionScope transaction = new System.Transactions.TransactionScope())
                {
                    //Start validation if requestModel.ExternalReference is null or empty
                    if (!string.IsNullOrWhiteSpace(requestquoteModel.ExternalReference))
                    {
                        //Start Check if the Request ExternalReference is exists
                        var IsExternalReference = IsExternalReferenceExists(requestquoteModel.ExternalReference);
                        // A true result means the reference is already taken, and the else branch
                        // near the end rejects the request with a Custom error.
                        if (IsExternalReference == false)
                        {
                            //Start check if the Request RelationID is exists
                            if (requestquoteModel.RelationID != null)
                            {
                                // Each lookup field is optional and checked only when non-null.
                                // The first failed existence check ends the request with a Custom
                                // error, in this order: relation, employee, quote type, status,
                                // quote category.
                                bool IsRelation = IsRelationExists(requestquoteModel.RelationID);
                                if (IsRelation == false)
                                {
                                    responseQuoteWebserviceModel.EmailAddress = requestquoteModel.EmailAddress;
                                    responseQuoteWebserviceModel.CustomMessage = "This RelationID is not available in the database.";
                                    responseQuoteWebserviceModel.SystemMessage = "";
                                    responseQuoteWebserviceModel.ActionName = "QuoteRepository/AddNewQuoteForWebservice";
                                    responseQuoteWebserviceModel.ErrorType = "Custom";
                                    return responseQuoteWebserviceModel;
                                }
                            }
                            //End check if the Request RelationID is exists

                            //Start check if the Request EmployeeID is exists
                            if (requestquoteModel.EmployeeID != null)
                            {
                                bool IsEmployee = IsEmployeeExists(requestquoteModel.EmployeeID);
                                if (IsEmployee == false)
                                {
                                    responseQuoteWebserviceModel.EmailAddress = requestquoteModel.EmailAddress;
                                    responseQuoteWebserviceModel.CustomMessage = "This EmployeeID is not available in the database.";
                                    responseQuoteWebserviceModel.SystemMessage = "";
                                    responseQuoteWebserviceModel.ActionName = "QuoteRepository/AddNewQuoteForWebservice";
                                    responseQuoteWebserviceModel.ErrorType = "Custom";
                                    return responseQuoteWebserviceModel;
                                }
                            }
                            //End check if the Request EmployeeID is exists

                            //Start check if the Request QuoteType is exists
                            if (requestquoteModel.QuoteType != null)
                            {
                                bool IsQuoteType = IsQuoteTypeExists(requestquoteModel.QuoteType);
                                if (IsQuoteType == false)
                                {
                                    responseQuoteWebserviceModel.EmailAddress = requestquoteModel.EmailAddress;
                                    responseQuoteWebserviceModel.CustomMessage = "This QuoteType not available in the database.";
                                    responseQuoteWebserviceModel.SystemMessage = "";
                                    responseQuoteWebserviceModel.ActionName = "QuoteRepository/AddNewQuoteForWebservice";
                                    responseQuoteWebserviceModel.ErrorType = "Custom";
                                    return responseQuoteWebserviceModel;
                                }
                            }
                            //End check if the Request QuoteType is exists

                            //Start check if the Request StatusID is exists
                            if (requestquoteModel.StatusID != null)
                            {
                                bool IsStatusId = IsStatusIdExists(requestquoteModel.StatusID);
                                if (IsStatusId == false)
                                {
                                    responseQuoteWebserviceModel.EmailAddress = requestquoteModel.EmailAddress;
                                    responseQuoteWebserviceModel.CustomMessage = "This StatusID is not available in the database.";
                                    responseQuoteWebserviceModel.SystemMessage = "";
                                    responseQuoteWebserviceModel.ActionName = "QuoteRepository/AddNewQuoteForWebservice";
                                    responseQuoteWebserviceModel.ErrorType = "Custom";
                                    return responseQuoteWebserviceModel;
                                }
                            }
                            //End check if the Request StatusID is exists

                            //Start check if the Request QuoteCategoryID is exists
                            if (requestquoteModel.QuoteCategoryID != null)
                            {
                                // This is the last check before the insert. Nothing has been
                                // written by this method yet, so every rejection up to here
                                // happens before AddNew.
                                bool IsQuoteCategoryId = IsQuoteCategoryIdExists(requestquoteModel.QuoteCategoryID);
                                if (IsQuoteCategoryId == false)
                                {
                                    responseQuoteWebserviceModel.EmailAddress = requestquoteModel.EmailAddress;
                                    responseQuoteWebserviceModel.CustomMessage = "This QuoteCategoryID is not available in the database.";
                                    responseQuoteWebserviceModel.SystemMessage = "";
                                    responseQuoteWebserviceModel.ActionName = "QuoteRepository/AddNewQuoteForWebservice";
                                    responseQuoteWebserviceModel.ErrorType = "Custom";
                                    return responseQuoteWebserviceModel;
                                }
                            }
                            //End check if the Request QuoteCategoryID is exists


                            QuoteInteractionRepository quoteInteractionRepository = new QuoteInteractionRepository();

                            // The new entity copies the request fields one to one, and no default
                            // status, employee or category is applied here.
                            Quote quoteModel = new Quote();
                            quoteModel.RelationID = requestquoteModel.RelationID;
                            quoteModel.ExternalReference = requestquoteModel.ExternalReference;
                            quoteModel.StatusID = requestquoteModel.StatusID;
                            quoteModel.EmployeeID = requestquoteModel.EmployeeID;
                            quoteModel.Date = DateTime.Now;
                            quoteModel.QuoteType = requestquoteModel.QuoteType;
                            quoteModel.Comments = requestquoteModel.Comments;
                            quoteModel.QuoteCategoryID = requestquoteModel.QuoteCategoryID;
                            // Convert.ToDateTime returns DateTime.MinValue for a null value. A
                            // request without ReminderDate therefore stores MinValue, not
                            // null.
                            quoteModel.ReminderDate = Convert.ToDateTime(requestquoteModel.ReminderDate);
                            // When the request carries a Date, it overwrites the DateTime.Now
                            // assigned to Date a few lines above; otherwise the current date is kept.
                            if (!string.IsNullOrWhiteSpace(Convert.ToString(requestquoteModel.Date)))
                                quoteModel.Date = Convert.ToDateTime(requestquoteModel.Date);
                            // CreatedUser comes from the caller-supplied UserId, whereas
                            // UpdateFinalQuote takes its user from SessionHelper.
                            quoteModel.CreatedAt = DateTime.Now;
                            quoteModel.CreatedUser = UserId;
                            quoteModel.IsFinalQuote = false;
                            // The flag follows whether the collection was sent, not its size: an
                            // empty list still sets it to true and then adds no mappings.
                            if (requestquoteModel.SourceRecordResponseCodes != null)
                            {
                                quoteModel.IsSourceRecordResponseCode = true;
                            }
                            else
                            {
                                quoteModel.IsSourceRecordResponseCode = false;
                            }
                            // The mapping step below reads quoteModel.QuoteID after AddNew and
                            // treats 0 as a key that was not assigned.
                            AddNew(quoteModel);

                            if (requestquoteModel.SourceRecordResponseCodes != null)
                            {
                                // A QuoteID of 0 gives the mappings nothing to point at, so the
                                // request is rejected and returning without Complete leaves the
                                // scope uncompleted.
                                if (quoteModel.QuoteID != 0)
                                {
                                    foreach (var item in requestquoteModel.SourceRecordResponseCodes)
                                    {
                                        // ResponseCode is turned into a string so it can be
                                        // compared with the ResponseCode column of SourceRecords.
                                        var rCode = item.ResponseCode.ToString();
                                        // FirstOrDefault over an int projection yields 0 when no
                                        // source record has this code, which is why 0 serves as
                                        // the not-found signal below.
                                        int sourceRecordId = dataContext.SourceRecords.Where(sr => sr.ResponseCode == rCode).Select(sr => sr.SourceRecordID).FirstOrDefault();
                                        if (sourceRecordId != 0)
                                        {
                                            SourceRecordMappingModel sourceRecordMappingModel = new SourceRecordMappingModel();
                                            sourceRecordMappingModel.KeyField = quoteModel.QuoteID;
                                            // Every mapping uses the new QuoteID as KeyField and
                                            // the fixed SecurityKeyID 141.
                                            sourceRecordMappingModel.SecurityKeyID = Convert.ToInt32(141);
                                            sourceRecordMappingModel.SourceRecordID = sourceRecordId;
                                            // Codes are mapped one at a time as they match, so a
                                            // later unknown code aborts after earlier mappings
                                            // were already added inside the scope.
                                            _sourceRecordMappingRepository.AddNewPrefilledFormMapping(sourceRecordMappingModel);
                                        }
                                        else
                                        {
                                            // The message names the first unknown code. Returning
                                            // here skips Complete, so the quote inserted above is
                                            // not kept either.
                                            responseQuoteWebserviceModel.EmailAddress = requestquoteModel.EmailAddress;
                                            responseQuoteWebserviceModel.CustomMessage = "The ResponseCode " + rCode + " is not available in the database.";
                                            responseQuoteWebserviceModel.SystemMessage = "";
                                            responseQuoteWebserviceModel.ActionName = "QuoteRepository/AddNewQuoteForWebservice";
                                            responseQuoteWebserviceModel.ErrorType = "Custom";
                                            return responseQuoteWebserviceModel;
                                        }
                                    }
                                }
                                else
                                {
                                    responseQuoteWebserviceModel.EmailAddress = requestquoteModel.EmailAddress;
                                    responseQuoteWebserviceModel.CustomMessage = "The QuoteId is Zero.";
                                    responseQuoteWebserviceModel.SystemMessage = "";
                                    responseQuoteWebserviceModel.ActionName = "QuoteRepository/AddNewQuoteForWebservice";
                                    responseQuoteWebserviceModel.ErrorType = "Custom";
                                    return responseQuoteWebserviceModel;
                                }
                            }
                            // On success QuoteID is filled and ErrorType is empty, which sets this
                            // path apart from the Custom and System failures.
                            responseQuoteWebserviceModel.QuoteID = quoteModel.QuoteID;
                            responseQuoteWebserviceModel.EmailAddress = requestquoteModel.EmailAddress;
                            responseQuoteWebserviceModel.CustomMessage = "The Quote was added successfully.";
                            responseQuoteWebserviceModel.SystemMessage = "";
                            responseQuoteWebserviceModel.ActionName = "QuoteRepository/AddNewQuoteForWebservice";
                            responseQuoteWebserviceModel.ErrorType = "";
                            //End Quote Part
                            transaction.Complete();
                            // Complete was called just before this return, and it is the only path
                            // that keeps the quote and its mappings.
                            return responseQuoteWebserviceModel;
                        }
                        else
                        {
                            responseQuoteWebserviceModel.EmailAddress = requestquoteModel.EmailAddress;
                            // The message text contains a non-breaking space before the word
                            // ExternalReference.
                            responseQuoteWebserviceModel.CustomMessage = "There already exists a Quote for this\u00A0ExternalReference.";
                            responseQuoteWebserviceModel.SystemMessage = "";
                            responseQuoteWebserviceModel.ActionName = "QuoteRepository/AddNewQuoteForWebservice";
                            responseQuoteWebserviceModel.ErrorType = "Custom";
                            return responseQuoteWebserviceModel;
                        }
                    }
                    else
                    {
                        responseQuoteWebserviceModel.EmailAddress = requestquoteModel.EmailAddress;
                        // A blank or whitespace-only reference is refused before any lookup or
                        // write takes place.
                        responseQuoteWebserviceModel.CustomMessage = "An ExternalReference is required.";
                        responseQuoteWebserviceModel.SystemMessage = "";
                        responseQuoteWebserviceModel.ActionName = "QuoteRepository/AddNewQuoteForWebservice";
                        responseQuoteWebserviceModel.ErrorType = "Custom";
                        return responseQuoteWebserviceModel;
                    }
                    //End validation if requestModel.ExternalReference is null or empty
                }
            }
            catch (DbEntityValidationException ex)
            {
                // Entity validation failures become a System error: CustomMessage carries the
                // built property list, SystemMessage carries the exception message, and the
                // exception is not rethrown, unlike in the methods above.
                string exceptionMessage = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    exceptionMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        exceptionMessage = exceptionMessage + Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                responseQuoteWebserviceModel.EmailAddress = requestquoteModel.EmailAddress;
                responseQuoteWebserviceModel.CustomMessage = exceptionMessage;
                responseQuoteWebserviceModel.SystemMessage = ex.Message.ToString();
                responseQuoteWebserviceModel.ActionName = "QuoteRepository/AddNewQuoteForWebservice";
                responseQuoteWebserviceModel.ErrorType = "System";
                return responseQuoteWebserviceModel;
            }
            catch (Exception ex)
            {
                // Any other exception becomes a generic System error. Leaving the using block
                // through the exception has already disposed the scope without Complete.
                responseQuoteWebserviceModel.EmailAddress = requestquoteModel.EmailAddress;
                responseQuoteWebserviceModel.CustomMessage = "Error generating at Add New Quote For Web service.";
                responseQuoteWebserviceModel.SystemMessage = ex.Message.ToString();
                responseQuoteWebserviceModel.ActionName = "QuoteRepository/AddNewQuoteForWebservice";
                responseQuoteWebserviceModel.ErrorType = "System";
                return responseQuoteWebserviceModel;
            }
        }

        #endregion "Methods"
    }
}
