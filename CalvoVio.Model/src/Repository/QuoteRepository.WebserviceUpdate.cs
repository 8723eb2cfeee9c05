/*
 * Updates an existing quote from a web-service request, found by its ExternalReference, and
 * reports every outcome through a ResponseQuoteWebserviceModel instead of throwing.
 * UpdateQuoteForWebservice first checks the reference, resolves relation and employee from
 * external references or numeric IDs, and validates quote type, status and category. It then
 * enforces the status rules: a quote in a final status is refused, and a move to a final,
 * unsuccessful status needs a sales cancellation reason. Next it copies the request fields onto
 * the loaded Quote entity, adds one source-record mapping per response code, saves the context and
 * completes a TransactionScope. Each refusal returns early with ErrorType "Custom" without calling
 * Complete, and any exception is caught into an ErrorType "System" reply.
 */
using System;
using System.Data.Entity;
using System.Linq;
using CalvoVio.DAL.Entity;
using CalvoVio.DAL;
using CalvoVio.Model.Helper;
using System.Data;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using OfficeOpenXml;
using System.Transactions;
using System.Data.SqlTypes;
using System.Security.Cryptography;
using System.Web.Script.Serialization;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    public partial class QuoteRepository : BaseRepository<Quote, CalvoVioDBContext>, IQuoteRepository
    {     

        /// <summary>
        /// Applies a web-service update to the quote whose ExternalReference matches the request
        /// and returns a response model rather than throwing. UserId is stamped as UpdatedUser on
        /// the quote and as CreatedUser on any cancellation-reason record created here. The request
        /// object is also changed in place: resolved relation and employee IDs are written back
        /// into RelationID and EmployeeID before they are copied onto the quote.
        /// </summary>
        public ResponseQuoteWebserviceModel UpdateQuoteForWebservice(RequestQuoteModel requestquoteModel, int UserId)
        {
            // One response object serves every exit path. Each return fills EmailAddress (echoed
            // from the request), CustomMessage, SystemMessage, ActionName and ErrorType. QuoteID
            // is set only on the success path, so callers should tell outcomes apart by ErrorType,
            // not by QuoteID.
            ResponseQuoteWebserviceModel ResponseQuoteModel = new ResponseQuoteWebserviceModel();
            // A single ErrorLogHandling instance records the checkpoint logs below. The last
            // argument of each SaveWebServiceLog call is a marker string that differs per
            // checkpoint, so the log shows how far a request got before it stopped.
            ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
            // The try wraps the whole TransactionScope block. Exceptions thrown while validating,
            // while saving, or while the scope commits on disposal therefore all end in the catch
            // and come back as a System reply.
            try
            {
                // This first log entry is written before the TransactionScope is created, so it is
                // outside the ambient transaction and is attempted for every request, including
                // ones that are later refused. A null ExternalReference or
                // EmployeeExternalReference is logged through the ?? fallback.
                objErrorLogHandling.SaveWebServiceLog(requestquoteModel.RelationID.ToString(), (requestquoteModel.ExternalReference ?? ""), (requestquoteModel.EmployeeExternalReference ?? ""),
                  requestquoteModel.RelationID.ToString(), requestquoteModel.RelationID.ToString(), "111");

                // Everything after this point runs in one ambient transaction. Complete is called
                // only on the success path, so every early return and every exception disposes the
                // scope without completing it. Work enlisted in the transaction up to that point
                // is then rolled back, for example cancellation reasons or source-record mappings
                // added before a later check fails.
                using (TransactionScope transactionScope = new TransactionScope())
                {

                    // A null, empty or whitespace-only ExternalReference is refused by the outer
                    // else with "An ExternalReference is required.". The reference is the only key
                    // used to find the quote to update.
                    if (!string.IsNullOrWhiteSpace(requestquoteModel.ExternalReference))
                    {
                        #region SaveLog

                        // The IsCheckQuote result is used twice. It picks the log marker just
                        // below, and it decides whether the update continues at all. A true result
                        // ends the request with "This Quote can no longer be updated." before any
                        // other lookup runs.
                        bool CheckQuote = IsCheckQuote(requestquoteModel.ExternalReference);
                        if (CheckQuote == true)
                        {
                            // A true result and a false result are logged with different markers,
                            // so the log records which path the request took.
                            objErrorLogHandling.SaveWebServiceLog(requestquoteModel.RelationID.ToString(), requestquoteModel.ExternalReference.ToString(), (requestquoteModel.EmployeeExternalReference ?? ""),
                                requestquoteModel.RelationID.ToString(), requestquoteModel.RelationID.ToString(), "333");
                        }
                        else
                        {
                            objErrorLogHandling.SaveWebServiceLog(requestquoteModel.RelationID.ToString(), requestquoteModel.ExternalReference.ToString(), (requestquoteModel.EmployeeExternalReference ?? ""),
                                requestquoteModel.RelationID.ToString(), requestquoteModel.RelationID.ToString(), "222");
                        }
                        #endregion

                        // Only a false IsCheckQuote result continues from here. A true result
                        // falls through to the else near the end that returns the refusal.
                        if (CheckQuote == false)
                        {
                            // When IsExternalReferenceExists returns false, the request ends with
                            // the "does not yet exist" reply. This method never creates a quote;
                            // it only updates one.
                            bool isExternalReferenceExists = IsExternalReferenceExists(requestquoteModel.ExternalReference);
                            if (isExternalReferenceExists == true)
                            {
                                //ExternalReference
                                objErrorLogHandling.SaveWebServiceLog(requestquoteModel.RelationID.ToString(), requestquoteModel.ExternalReference.ToString(), (requestquoteModel.EmployeeExternalReference ?? ""),
                                 requestquoteModel.RelationID.ToString(), requestquoteModel.RelationID.ToString(), "444");
                                // An external relation reference takes precedence over a numeric
                                // RelationID. The test is only for null, so an empty string is
                                // still looked up, and it is refused if it resolves to nothing.
                                if (requestquoteModel.RelationExternalReference != null)
                                {
                                    int RelationId = IsRelationExternalReferenceExists(requestquoteModel.RelationExternalReference);
                                    // A result of 0 is treated as no match. On a match, the
                                    // resolved ID replaces whatever RelationID the request
                                    // carried, so the later log entry and the copy onto the quote
                                    // both use the resolved value.
                                    if (RelationId == 0)
                                    {
                                        ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                        ResponseQuoteModel.CustomMessage = "This Relation External Reference is not available in the database.";
                                        ResponseQuoteModel.SystemMessage = "";
                                        ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                        ResponseQuoteModel.ErrorType = "Custom";
                                        return ResponseQuoteModel;
                                    }
                                    requestquoteModel.RelationID = RelationId;
                                }
                                else
                                {
                                    // Without an external reference, a supplied RelationID must
                                    // exist. When both RelationExternalReference and RelationID
                                    // are null, no relation check runs, and the quote's stored
                                    // relation is left as it is further down.
                                    if (requestquoteModel.RelationID != null)
                                    {
                                        bool isRelationId = IsRelationExists(requestquoteModel.RelationID);
                                        if (isRelationId == false)
                                        {
                                            ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                            ResponseQuoteModel.CustomMessage = "This RelationID is not available in the database.";
                                            ResponseQuoteModel.SystemMessage = "";
                                            ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                            ResponseQuoteModel.ErrorType = "Custom";
                                            return ResponseQuoteModel;
                                        }
                                    }
                                }

                                // This entry is logged after relation resolution, so it shows the
                                // RelationID that will be written to the quote, which may differ
                                // from the one the caller sent.
                                objErrorLogHandling.SaveWebServiceLog(requestquoteModel.RelationID.ToString(), requestquoteModel.ExternalReference.ToString(), (requestquoteModel.EmployeeExternalReference ?? ""),
                              requestquoteModel.RelationID.ToString(), requestquoteModel.RelationID.ToString(), "555");

                                //EmployeeExternalReference
                                if (requestquoteModel.EmployeeExternalReference != null)
                                {
                                    // Employee resolution follows the relation rules above. An
                                    // EmployeeExternalReference wins over EmployeeID, a result of
                                    // 0 is treated as not found and refused, and a match
                                    // overwrites the request's EmployeeID so the later copy onto
                                    // the quote uses the resolved value.
                                    int EmployeeId = IsEmployeeExternalReferenceExists(requestquoteModel.EmployeeExternalReference);
                                    if (EmployeeId == 0)
                                    {
                                        ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                        ResponseQuoteModel.CustomMessage = "This Employee External Reference is not available in the database.";
                                        ResponseQuoteModel.SystemMessage = "";
                                        ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                        ResponseQuoteModel.ErrorType = "Custom";
                                        return ResponseQuoteModel;
                                    }
                                    requestquoteModel.EmployeeID = EmployeeId;
                                }
                                else
                                {
                                    // A numeric EmployeeID is checked only when no external
                                    // reference was given. A null EmployeeID skips the check and
                                    // leaves the quote's employee unchanged.
                                    if (requestquoteModel.EmployeeID != null)
                                    {
                                        bool isEmployeeID = IsEmployeeExists(requestquoteModel.EmployeeID);
                                        if (isEmployeeID == false)
                                        {
                                            ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                            ResponseQuoteModel.CustomMessage = "This EmployeeID is not available in the database.";
                                            ResponseQuoteModel.SystemMessage = "";
                                            ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                            ResponseQuoteModel.ErrorType = "Custom";
                                            return ResponseQuoteModel;
                                        }
                                    }
                                } 
                                

                                // This checkpoint logs the raw QuoteType together with the
                                // caller's IP address from CommanHelper.GetIPAddress. It runs
                                // before the null check, so a missing QuoteType is logged too.
                                objErrorLogHandling.SaveWebServiceLog(requestquoteModel.QuoteType.ToString(), "", "", "", CommanHelper.GetIPAddress(), "2");

                                // QuoteType, StatusID and QuoteCategoryID share one rule. A null
                                // value is not validated and later leaves the stored field alone.
                                // A supplied value must exist, or the request is refused before
                                // the quote is even loaded.
                                if (requestquoteModel.QuoteType != null)
                                {
                                    var isQuoteTypeexists = IsQuoteTypeExists(requestquoteModel.QuoteType);
                                    if (isQuoteTypeexists == false)
                                    {
                                        ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                        ResponseQuoteModel.CustomMessage = "This QuoteType is not available in the database.";
                                        ResponseQuoteModel.SystemMessage = "";
                                        ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                        ResponseQuoteModel.ErrorType = "Custom";
                                        return ResponseQuoteModel;
                                    }
                                }

                                objErrorLogHandling.SaveWebServiceLog(requestquoteModel.StatusID.ToString(), "", "", "", CommanHelper.GetIPAddress(), "123");
                                // Only null skips this existence check; the status rules further
                                // down treat 0 the same way as null.
                                if (requestquoteModel.StatusID != null)
                                {
                                    var isStatusIdexists = IsStatusIdExists(requestquoteModel.StatusID);
                                    if (isStatusIdexists == false)
                                    {
                                        ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                        ResponseQuoteModel.CustomMessage = "This StatusID is not available in the database.";
                                        ResponseQuoteModel.SystemMessage = "";
                                        ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                        ResponseQuoteModel.ErrorType = "Custom";
                                        return ResponseQuoteModel;
                                    }
                                }

                                // This checkpoint follows the same pattern for QuoteCategoryID,
                                // and the IP address is fetched again for each of these log calls.
                                objErrorLogHandling.SaveWebServiceLog(requestquoteModel.QuoteCategoryID.ToString(), "", "", "", CommanHelper.GetIPAddress(), "3");

                                if (requestquoteModel.QuoteCategoryID != null)
                                {
                                    var isQuoteCategoryidexists = IsQuoteCategoryIdExists(requestquoteModel.QuoteCategoryID);
                                    if (isQuoteCategoryidexists == false)
                                    {
                                        ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                        ResponseQuoteModel.CustomMessage = "This QuoteCategoryID is not available in the database.";
                                        ResponseQuoteModel.SystemMessage = "";
                                        ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                        ResponseQuoteModel.ErrorType = "Custom";
                                        return ResponseQuoteModel;
                                    }
                                }

                                // This checkpoint logs the reference that is about to be used for
                                // the quote lookup.
                                objErrorLogHandling.SaveWebServiceLog(requestquoteModel.ExternalReference, "", "", "", CommanHelper.GetIPAddress(), "4");

                                // The quote is loaded through dataContext by an exact
                                // ExternalReference match. If several quotes share the reference,
                                // FirstOrDefault takes one of them and only that one is updated.
                                // The entity is tracked by the context, so the field assignments
                                // below are picked up by SaveChanges.
                                var quote = dataContext.Quotes.Where(quoteobj => quoteobj.ExternalReference == requestquoteModel.ExternalReference).FirstOrDefault();

                                // This checkpoint logs the EmployeeID after resolution, just
                                // before the status rules run.
                                objErrorLogHandling.SaveWebServiceLog(requestquoteModel.EmployeeID.ToString(), "", "", "", CommanHelper.GetIPAddress(), "5");
                                //Update Data
                                if (quote.StatusID != null)
                                {
                                    // Together with the null test above, this applies the status
                                    // and cancellation rules only when the stored quote already
                                    // has a non-zero StatusID. A quote with no stored status skips
                                    // them entirely, so any CancellationReasonID or comment in the
                                    // request is ignored and the code goes straight to copying
                                    // fields.
                                    if (quote.StatusID != 0)
                                    {
                                        // This is the first branch: the request sends no new
                                        // status (null or 0, the same test used when StatusID is
                                        // copied later). The quote keeps its current status, so
                                        // only that status decides whether the quote may still be
                                        // edited.
                                        if (requestquoteModel.StatusID == null || requestquoteModel.StatusID == 0)
                                        {
                                            // The stored status row is looked up by ID so that its
                                            // IsFinal flag can be read.
                                            var Status = dataContext.Status.Where(u => u.Id == quote.StatusID).FirstOrDefault();

                                            // A quote that is already in a final status cannot be
                                            // edited at all, even for fields that have nothing to
                                            // do with status.
                                            if (Status.IsFinal == true)
                                            {
                                                ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                                ResponseQuoteModel.CustomMessage = "This Quote can no longer be updated.";
                                                ResponseQuoteModel.SystemMessage = "";
                                                ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                                ResponseQuoteModel.ErrorType = "Custom";
                                                return ResponseQuoteModel;
                                            }

                                            // When the status does not change, a cancellation
                                            // reason is optional. It is processed only when
                                            // CancellationReasonID is neither null nor 0;
                                            // otherwise this block is skipped and the update
                                            // continues.
                                            if (Status.IsFinal == false && requestquoteModel.CancellationReasonID != null && requestquoteModel.CancellationReasonID != 0)
                                            {
                                                // The query returns only reasons flagged
                                                // ModuleSales. An ID that exists but is not assigned
                                                // to sales therefore yields null here and ends in
                                                // the "no Cancellation Reason was added" reply
                                                // below, just like an unknown ID.
                                                var cancellationreasonid = dataContext.CancellationReasons.Where(u => u.CancellationReasonID == requestquoteModel.CancellationReasonID && u.ModuleSales == true).FirstOrDefault();


                                                if (cancellationreasonid != null)
                                                {
                                                    // The next step depends on CommentRequired. A reason
                                                    // that requires a comment is stored only when a
                                                    // comment is given. A reason that does not require
                                                    // one is stored with whatever comment the request
                                                    // carries.
                                                    if (cancellationreasonid.ModuleSales == true && cancellationreasonid.CommentRequired == true)
                                                    {
                                                        // The comment must be non-null and not the empty
                                                        // string. A comment made only of whitespace passes
                                                        // this test and is stored as sent.
                                                        if (requestquoteModel.CancellationComment != null && requestquoteModel.CancellationComment != "")
                                                        {
                                                            //Add New Quote CancellationReason
                                                            IQuoteCancellationReasonRepository quoteCancellationReasonRepository = new QuoteCancellationReasonRepository();
                                                            // The cancellation record links the reason and
                                                            // comment to the loaded quote's QuoteID, with
                                                            // QualityQuote fixed at 0 and the creation user and
                                                            // time taken from UserId and the local clock. It is
                                                            // added through a separate repository before any
                                                            // quote field changes. If a later check returns
                                                            // early, whether this record is undone depends on
                                                            // that repository's work enlisting in the ambient
                                                            // transaction.
                                                            QuoteCancellationReasonModel quoteCancellationReasonModel = new QuoteCancellationReasonModel();
                                                            quoteCancellationReasonModel.CancellationComment = requestquoteModel.CancellationComment;
                                                            quoteCancellationReasonModel.CancellationReasonID = requestquoteModel.CancellationReasonID;
                                                            quoteCancellationReasonModel.QuoteID = quote.QuoteID;
                                                            quoteCancellationReasonModel.QualityQuote = 0;
                                                            quoteCancellationReasonModel.CreatedUser = UserId;
                                                            quoteCancellationReasonModel.CreatedAt = DateTime.Now;
                                                            quoteCancellationReasonRepository.AddQuoteCancellationReason(quoteCancellationReasonModel);

                                                        }
                                                        else
                                                        {
                                                            ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                                            // This reply is returned when the chosen reason
                                                            // requires a comment and none was sent. At this
                                                            // point nothing has been stored for the reason and
                                                            // no quote field has been changed.
                                                            ResponseQuoteModel.CustomMessage = "he update was not applied because a cancellation comment is required.";
                                                            ResponseQuoteModel.SystemMessage = "";
                                                            ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                                            ResponseQuoteModel.ErrorType = "Custom";
                                                            return ResponseQuoteModel;
                                                        }
                                                    }
                                                    else if (cancellationreasonid.ModuleSales == false && cancellationreasonid.CommentRequired == true)
                                                    {
                                                        ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                                        ResponseQuoteModel.CustomMessage = "he update was not applied because the CancellationReasonID is not assigned to the Sales module.";
                                                        ResponseQuoteModel.SystemMessage = "";
                                                        ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                                        ResponseQuoteModel.ErrorType = "Custom";
                                                        return ResponseQuoteModel;
                                                    }
                                                    else if (cancellationreasonid.ModuleSales == true && cancellationreasonid.CommentRequired == false)
                                                    {
                                                        // A reason that does not require a comment is stored
                                                        // directly. CancellationComment is copied as sent,
                                                        // so it may be null or empty.
                                                        IQuoteCancellationReasonRepository quoteCancellationReasonRepository = new QuoteCancellationReasonRepository();
                                                        QuoteCancellationReasonModel quoteCancellationReasonModel = new QuoteCancellationReasonModel();
                                                        quoteCancellationReasonModel.CancellationComment = requestquoteModel.CancellationComment;
                                                        quoteCancellationReasonModel.CancellationReasonID = requestquoteModel.CancellationReasonID;
                                                        quoteCancellationReasonModel.QuoteID = quote.QuoteID;
                                                        quoteCancellationReasonModel.QualityQuote = 0;
                                                        quoteCancellationReasonModel.CreatedUser = UserId;
                                                        quoteCancellationReasonModel.CreatedAt = DateTime.Now;
                                                        quoteCancellationReasonRepository.AddQuoteCancellationReason(quoteCancellationReasonModel);

                                                    }
                                                    else if (cancellationreasonid.ModuleSales == false && cancellationreasonid.CommentRequired == false)
                                                    {
                                                        ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                                        ResponseQuoteModel.CustomMessage = "The update was not applied because this CancellationReasonID does not exist in the database";
                                                        ResponseQuoteModel.SystemMessage = "";
                                                        ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                                        ResponseQuoteModel.ErrorType = "Custom";
                                                        return ResponseQuoteModel;
                                                    }

                                                }
                                                else
                                                {
                                                    // This reply is reached when the
                                                    // CancellationReasonID matches no ModuleSales
                                                    // reason, whether the ID is unknown or belongs to
                                                    // another module.
                                                    ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                                    ResponseQuoteModel.CustomMessage = "The update was not applied because no Cancellation Reason was added";
                                                    ResponseQuoteModel.SystemMessage = "";
                                                    ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                                    ResponseQuoteModel.ErrorType = "Custom";
                                                    return ResponseQuoteModel;
                                                }

                                            }
                                        }
                                        else
                                        {
                                            // This is the second branch: a new status was
                                            // requested. The current status is read first, so a
                                            // quote that is already final is refused before the
                                            // requested status is examined.
                                            var Status = dataContext.Status.Where(u => u.Id == quote.StatusID).FirstOrDefault();

                                            if (Status.IsFinal == true)
                                            {
                                                ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                                ResponseQuoteModel.CustomMessage = "This Quote can no longer be updated.";
                                                ResponseQuoteModel.SystemMessage = "";
                                                ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                                ResponseQuoteModel.ErrorType = "Custom";
                                                return ResponseQuoteModel;
                                            }

                                            // The requested status row is loaded to decide whether
                                            // a cancellation reason is mandatory. Its StatusID has
                                            // already passed IsStatusIdExists above.
                                            var Statusequestmodel = dataContext.Status.Where(u => u.Id == requestquoteModel.StatusID).FirstOrDefault();

                                            // Moving to a status that is final and not successful
                                            // requires a cancellation reason. For example, take a
                                            // request with StatusID 7, where status 7 has IsFinal
                                            // true and IsSuccesful false. With
                                            // CancellationReasonID 0 it is refused with "An
                                            // CancellationReasonId is required.". The same request
                                            // with a valid sales reason stores that reason and
                                            // continues.
                                            if (Statusequestmodel.IsFinal == true && Statusequestmodel.IsSuccesful == false)
                                            {
                                                if (requestquoteModel.CancellationReasonID != null && requestquoteModel.CancellationReasonID != 0)
                                                {
                                                    // This uses the same ModuleSales-filtered lookup and
                                                    // CommentRequired handling as the branch without a
                                                    // status change; only the surrounding condition
                                                    // differs.
                                                    var cancellationreasonid = dataContext.CancellationReasons.Where(u => u.CancellationReasonID == requestquoteModel.CancellationReasonID && u.ModuleSales == true).FirstOrDefault();


                                                    if (cancellationreasonid != null)
                                                    {
                                                        if (cancellationreasonid.ModuleSales == true && cancellationreasonid.CommentRequired == true)
                                                        {
                                                            if (requestquoteModel.CancellationComment != null && requestquoteModel.CancellationComment != "")
                                                            {
                                                                //Add New Quote CancellationReason
                                                                IQuoteCancellationReasonRepository quoteCancellationReasonRepository = new QuoteCancellationReasonRepository();
                                                                QuoteCancellationReasonModel quoteCancellationReasonModel = new QuoteCancellationReasonModel();
                                                                quoteCancellationReasonModel.CancellationComment = requestquoteModel.CancellationComment;
                                                                quoteCancellationReasonModel.CancellationReasonID = requestquoteModel.CancellationReasonID;
                                                                quoteCancellationReasonModel.QuoteID = quote.QuoteID;
                                                                quoteCancellationReasonModel.QualityQuote = 0;
                                                                quoteCancellationReasonModel.CreatedUser = UserId;
                                                                quoteCancellationReasonModel.CreatedAt = DateTime.Now;
                                                                quoteCancellationReasonRepository.AddQuoteCancellationReason(quoteCancellationReasonModel);

                                                            }
                                                            else
                                                            {
                                                                ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                                                ResponseQuoteModel.CustomMessage = "he update was not applied because a cancellation comment is required.";
                                                                ResponseQuoteModel.SystemMessage = "";
                                                                ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                                                ResponseQuoteModel.ErrorType = "Custom";
                                                                return ResponseQuoteModel;
                                                            }
                                                        }
                                                        else if (cancellationreasonid.ModuleSales == false && cancellationreasonid.CommentRequired == true)
                                                        {
                                                            ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                                            ResponseQuoteModel.CustomMessage = "he update was not applied because the CancellationReasonID is not assigned to the Sales module.";
                                                            ResponseQuoteModel.SystemMessage = "";
                                                            ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                                            ResponseQuoteModel.ErrorType = "Custom";
                                                            return ResponseQuoteModel;
                                                        }
                                                        else if (cancellationreasonid.ModuleSales == true && cancellationreasonid.CommentRequired == false)
                                                        {
                                                            IQuoteCancellationReasonRepository quoteCancellationReasonRepository = new QuoteCancellationReasonRepository();
                                                            QuoteCancellationReasonModel quoteCancellationReasonModel = new QuoteCancellationReasonModel();
                                                            quoteCancellationReasonModel.CancellationComment = requestquoteModel.CancellationComment;
                                                            quoteCancellationReasonModel.CancellationReasonID = requestquoteModel.CancellationReasonID;
                                                            quoteCancellationReasonModel.QuoteID = quote.QuoteID;
                                                            quoteCancellationReasonModel.QualityQuote = 0;
                                                            quoteCancellationReasonModel.CreatedUser = UserId;
                                                            quoteCancellationReasonModel.CreatedAt = DateTime.Now;
                                                            quoteCancellationReasonRepository.AddQuoteCancellationReason(quoteCancellationReasonModel);

                                                        }
                                                        else if (cancellationreasonid.ModuleSales == false && cancellationreasonid.CommentRequired == false)
                                                        {
                                                            ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                                            ResponseQuoteModel.CustomMessage = "The update was not applied because this CancellationReasonID does not exist in the database";
                                                            ResponseQuoteModel.SystemMessage = "";
                                                            ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                                            ResponseQuoteModel.ErrorType = "Custom";
                                                            return ResponseQuoteModel;
                                                        }

                                                    }
                                                    else
                                                    {
                                                        ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                                        ResponseQuoteModel.CustomMessage = "The update was not applied because no Cancellation Reason was added";
                                                        ResponseQuoteModel.SystemMessage = "";
                                                        ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                                        ResponseQuoteModel.ErrorType = "Custom";
                                                        return ResponseQuoteModel;
                                                    }

                                                }
                                                else
                                                {
                                                    ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                                    // A null or 0 CancellationReasonID is refused only
                                                    // for a target status that is final and
                                                    // unsuccessful. Every other target accepts a missing
                                                    // reason.
                                                    ResponseQuoteModel.CustomMessage = "An CancellationReasonId is required.";
                                                    ResponseQuoteModel.SystemMessage = "";
                                                    ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                                    ResponseQuoteModel.ErrorType = "Custom";
                                                    return ResponseQuoteModel;
                                                }

                                            }
                                            else
                                            {
                                                // This covers the remaining targets. A non-final
                                                // status takes an optional reason, handled exactly
                                                // as above. A final, successful status skips reason
                                                // handling altogether, so a CancellationReasonID
                                                // sent with it is ignored.
                                                if (Statusequestmodel.IsFinal == false && requestquoteModel.CancellationReasonID != null && requestquoteModel.CancellationReasonID != 0)
                                                {
                                                    // Here too, only reasons flagged ModuleSales are
                                                    // found, so a reason from another module leads to
                                                    // the "no Cancellation Reason was added" reply.
                                                    var cancellationreasonid = dataContext.CancellationReasons.Where(u => u.CancellationReasonID == requestquoteModel.CancellationReasonID && u.ModuleSales == true).FirstOrDefault();


                                                    if (cancellationreasonid != null)
                                                    {
                                                        if (cancellationreasonid.ModuleSales == true && cancellationreasonid.CommentRequired == true)
                                                        {
                                                            if (requestquoteModel.CancellationComment != null && requestquoteModel.CancellationComment != "")
                                                            {
                                                                //Add New Quote CancellationReason
                                                                IQuoteCancellationReasonRepository quoteCancellationReasonRepository = new QuoteCancellationReasonRepository();
                                                                QuoteCancellationReasonModel quoteCancellationReasonModel = new QuoteCancellationReasonModel();
                                                                quoteCancellationReasonModel.CancellationComment = requestquoteModel.CancellationComment;
                                                                quoteCancellationReasonModel.CancellationReasonID = requestquoteModel.CancellationReasonID;
                                                                quoteCancellationReasonModel.QuoteID = quote.QuoteID;
                                                                quoteCancellationReasonModel.QualityQuote = 0;
                                                                quoteCancellationReasonModel.CreatedUser = UserId;
                                                                quoteCancellationReasonModel.CreatedAt = DateTime.Now;
                                                                quoteCancellationReasonRepository.AddQuoteCancellationReason(quoteCancellationReasonModel);

                                                            }
                                                            else
                                                            {
                                                                ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                                                ResponseQuoteModel.CustomMessage = "he update was not applied because a cancellation comment is required.";
                                                                ResponseQuoteModel.SystemMessage = "";
                                                                ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                                                ResponseQuoteModel.ErrorType = "Custom";
                                                                return ResponseQuoteModel;
                                                            }
                                                        }
                                                        else if (cancellationreasonid.ModuleSales == false && cancellationreasonid.CommentRequired == true)
                                                        {
                                                            ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                                            ResponseQuoteModel.CustomMessage = "he update was not applied because the CancellationReasonID is not assigned to the Sales module.";
                                                            ResponseQuoteModel.SystemMessage = "";
                                                            ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                                            ResponseQuoteModel.ErrorType = "Custom";
                                                            return ResponseQuoteModel;
                                                        }
                                                        else if (cancellationreasonid.ModuleSales == true && cancellationreasonid.CommentRequired == false)
                                                        {
                                                            IQuoteCancellationReasonRepository quoteCancellationReasonRepository = new QuoteCancellationReasonRepository();
                                                            QuoteCancellationReasonModel quoteCancellationReasonModel = new QuoteCancellationReasonModel();
                                                            quoteCancellationReasonModel.CancellationComment = requestquoteModel.CancellationComment;
                                                            quoteCancellationReasonModel.CancellationReasonID = requestquoteModel.CancellationReasonID;
                                                            quoteCancellationReasonModel.QuoteID = quote.QuoteID;
                                                            quoteCancellationReasonModel.QualityQuote = 0;
                                                            quoteCancellationReasonModel.CreatedUser = UserId;
                                                            quoteCancellationReasonModel.CreatedAt = DateTime.Now;
                                                            quoteCancellationReasonRepository.AddQuoteCancellationReason(quoteCancellationReasonModel);

                                                        }
                                                        else if (cancellationreasonid.ModuleSales == false && cancellationreasonid.CommentRequired == false)
                                                        {
                                                            ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                                            ResponseQuoteModel.CustomMessage = "The update was not applied because this CancellationReasonID does not exist in the database";
                                                            ResponseQuoteModel.SystemMessage = "";
                                                            ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                                            ResponseQuoteModel.ErrorType = "Custom";
                                                            return ResponseQuoteModel;
                                                        }

                                                    }
                                                    else
                                                    {
                                                        ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                                        ResponseQuoteModel.CustomMessage = "The update was not applied because no Cancellation Reason was added";
                                                        ResponseQuoteModel.SystemMessage = "";
                                                        ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                                        ResponseQuoteModel.ErrorType = "Custom";
                                                        return ResponseQuoteModel;
                                                    }

                                                }
                                            }

                                        }
                                    }

                                }

                                // RelationID is replaced only when the request carries one and the
                                // stored RelationID is not exactly 0. A stored 0 keeps its value,
                                // and so does any stored relation when the request value is null.
                                if (requestquoteModel.RelationID != null)
                                {
                                    if (quote.RelationID != 0)
                                    {
                                        quote.RelationID = requestquoteModel.RelationID;
                                    }
                                    else
                                    {
                                        quote.RelationID = quote.RelationID;
                                    }
                                }
                                else
                                {
                                    quote.RelationID = quote.RelationID;
                                }
                        
                                // ExternalReference is written back from the request. Since the
                                // quote was found by that same value, this normally leaves it as
                                // it was.
                                quote.ExternalReference = requestquoteModel.ExternalReference;
                                // StatusID is taken from the request only when a new status was
                                // sent. A null or 0 keeps the stored status.
                                if (requestquoteModel.StatusID != null && requestquoteModel.StatusID != 0)
                                {
                                    quote.StatusID = requestquoteModel.StatusID;
                                }
                                // EmployeeID is copied only when it is neither null nor 0, so
                                // sending 0 cannot clear the employee. The value may be the ID
                                // resolved earlier from EmployeeExternalReference.
                                if (requestquoteModel.EmployeeID != null)
                                {
                                    if (requestquoteModel.EmployeeID != 0)
                                    {
                                        quote.EmployeeID = requestquoteModel.EmployeeID;
                                    }
                                }

                                // A null QuoteType keeps the stored type.
                                if (requestquoteModel.QuoteType != null)
                                {
                                    quote.QuoteType = requestquoteModel.QuoteType;
                                }
                                else
                                {
                                    quote.QuoteType = quote.QuoteType;
                                }

                                // Comments is replaced whenever the request value is non-null. An
                                // empty string clears the stored comment, while null keeps it.
                                if (requestquoteModel.Comments != null)
                                {
                                    quote.Comments = requestquoteModel.Comments;
                                }
                                // A null QuoteCategoryID keeps the stored category.
                                if (requestquoteModel.QuoteCategoryID != null)
                                {
                                    quote.QuoteCategoryID = requestquoteModel.QuoteCategoryID;
                                }
                                else
                                {
                                    quote.QuoteCategoryID = quote.QuoteCategoryID;
                                }


                                //ReminderDate
                                if (requestquoteModel.ReminderDate != null && requestquoteModel.ReminderDate != "")
                                {
                                    // Dates arrive as strings and are parsed with
                                    // Convert.ToDateTime, which uses the current thread culture.
                                    // Text that does not parse throws a FormatException; the catch
                                    // turns it into a System reply, and the transaction is left
                                    // incomplete.
                                    quote.ReminderDate = Convert.ToDateTime(requestquoteModel.ReminderDate);
                                }
                                else
                                {
                                    // Unlike most fields, a missing or empty ReminderDate is not
                                    // kept. Every update that omits it clears the stored reminder
                                    // date to null.
                                    quote.ReminderDate = null;

                                }

                                //Date
                                if (requestquoteModel.Date != null && requestquoteModel.Date != "")
                                {
                                    // Date is parsed by the same rules as ReminderDate.
                                    quote.Date = Convert.ToDateTime(requestquoteModel.Date);
                                }
                                else
                                {
                                    // An omitted or empty Date likewise clears the stored Date to
                                    // null.
                                    quote.Date = null;
                                }

                                // The audit fields are set from local time and the caller's UserId
                                // on every pass that gets this far, whether or not any value
                                // actually changed.
                                quote.UpdatedAt = DateTime.Now;
                                quote.UpdatedUser = UserId;

                                //SourceRecordResponseCodes

                                if (requestquoteModel.SourceRecordResponseCodes != null)
                                {
                                    // This flag records only whether the list is present. An empty
                                    // list still sets it to true, while adding no mappings below.
                                    quote.IsSourceRecordResponseCode = true;
                                }
                                else
                                {
                                    quote.IsSourceRecordResponseCode = false;
                                }

                                // Update(quote) is called before the source-record mappings are
                                // processed; dataContext.SaveChanges only follows after all of
                                // them succeed.
                                Update(quote);

                                // The mapping repository is created even when the request sends no
                                // response codes.
                                ISourceRecordMappingRepository sourceRecordMappingrepository = new SourceRecordMappingRepository();
                                if (requestquoteModel.SourceRecordResponseCodes != null)
                                {
                                    // Mappings need the quote's key, so a QuoteID of 0 is refused
                                    // with "The QuoteId is Zero." before any mapping is added.
                                    if (quote.QuoteID != 0)
                                    {
                                        int QuoteID = quote.QuoteID;
                                        {

                                            // Codes are processed in list order, and the loop
                                            // stops at the first code that has no matching source
                                            // record. Codes earlier in the list may therefore
                                            // already have been passed to
                                            // AddNewPrefilledFormMapping when the request is
                                            // refused.
                                            foreach (SourceRecordResponseCode SourceRecordResponse in requestquoteModel.SourceRecordResponseCodes)
                                            {
                                                // ResponseCode is turned into a string so it can be
                                                // compared with SourceRecords.ResponseCode.
                                                string RCode = SourceRecordResponse.ResponseCode.ToString();

                                                // Selecting the int ID and then taking
                                                // FirstOrDefault yields 0 when no source record has
                                                // this code, and the check below treats 0 as
                                                // missing. If several records share the code, only
                                                // one ID is used.
                                                int SourceRecordid = dataContext.SourceRecords.Where(sr => sr.ResponseCode == RCode).Select(sr => sr.SourceRecordID).FirstOrDefault();


                                                if (SourceRecordid != 0)
                                                {
                                                    SourceRecordMappingModel SourceRecordMappingModel = new SourceRecordMappingModel();
                                                    // Each mapping ties the source record to the quote
                                                    // through KeyField, which is set to QuoteID, with
                                                    // SecurityKeyID fixed at 141.
                                                    SourceRecordMappingModel.KeyField = quote.QuoteID;
                                                    SourceRecordMappingModel.SecurityKeyID = 141;// Quote
                                                    SourceRecordMappingModel.SourceRecordID = SourceRecordid;
                                                    // AddNewPrefilledFormMapping is called once per
                                                    // occurrence, so a code repeated in the list reaches
                                                    // it repeatedly.
                                                    sourceRecordMappingrepository.AddNewPrefilledFormMapping(SourceRecordMappingModel);
                                                }
                                                else
                                                {
                                                    ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                                    // The message names the failing code. For a list of
                                                    // codes A and B where only A exists, A's mapping is
                                                    // added first, and then the request is refused
                                                    // citing B; SaveChanges and Complete are never
                                                    // reached.
                                                    ResponseQuoteModel.CustomMessage = "The ResponseCode " + RCode + " is not available in the database.";
                                                    ResponseQuoteModel.SystemMessage = "";
                                                    ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                                    ResponseQuoteModel.ErrorType = "Custom";
                                                    return ResponseQuoteModel;
                                                }

                                            }
                                        }
                                    }
                                    else
                                    {
                                        ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                        ResponseQuoteModel.CustomMessage = "The QuoteId is Zero.";
                                        ResponseQuoteModel.SystemMessage = "";
                                        ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                        ResponseQuoteModel.ErrorType = "Custom";
                                        return ResponseQuoteModel;
                                    }

                                }
                                // SaveChanges writes the pending changes on dataContext inside the
                                // ambient transaction. It runs before Complete, so these writes
                                // belong to the transaction that Complete then marks for commit.
                                dataContext.SaveChanges();


                                // Only the success reply sets QuoteID, taken from the updated
                                // entity.
                                ResponseQuoteModel.QuoteID = quote.QuoteID;
                                ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                ResponseQuoteModel.CustomMessage = "The Quote was updated successfully.";
                                ResponseQuoteModel.SystemMessage = "";
                                ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                // An empty ErrorType is what marks success for callers.
                                ResponseQuoteModel.ErrorType = "";
                                // Complete marks the transaction for commit. The actual commit
                                // happens when the using block disposes the scope on return, and a
                                // failure at that point is still caught below.
                                transactionScope.Complete();
                                return ResponseQuoteModel;
                            }
                            else
                            {
                                // This reply is returned when IsExternalReferenceExists finds no
                                // quote for the reference; nothing is created or changed.
                                ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                                ResponseQuoteModel.CustomMessage = "This Quote does not yet exist. The ExternalReference can't be found.";
                                ResponseQuoteModel.SystemMessage = "";
                                ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                                ResponseQuoteModel.ErrorType = "Custom";
                                return ResponseQuoteModel;
                            }
                        }
                        else
                        {
                            // This is the reply for a true IsCheckQuote result.
                            ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                            ResponseQuoteModel.CustomMessage = "This Quote can no longer be updated.";
                            ResponseQuoteModel.SystemMessage = "Custom";
                            ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                            ResponseQuoteModel.ErrorType = "Custom";
                            return ResponseQuoteModel;
                        }
                    }
                    else
                    {
                        // This is the reply for a blank ExternalReference; no lookup has run.
                        ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                        ResponseQuoteModel.CustomMessage = "An ExternalReference is required.";
                        ResponseQuoteModel.SystemMessage = "";
                        ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                        ResponseQuoteModel.ErrorType = "Custom";
                        return ResponseQuoteModel;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends here, including a commit failure raised when the scope is
                // disposed. Either Complete was not reached or the commit failed, so none of the
                // work enlisted in the scope is committed.
                ResponseQuoteModel.EmailAddress = requestquoteModel.EmailAddress;
                ResponseQuoteModel.CustomMessage = "Error generating at update quote For Web service.";
                // SystemMessage carries the exception's message text so the caller can see the
                // underlying error. ErrorType "System" sets this reply apart from the Custom
                // refusals.
                ResponseQuoteModel.SystemMessage = ex.Message.ToString();
                ResponseQuoteModel.ActionName = "QuoteRepository/UpdateQuoteForWebservice";
                ResponseQuoteModel.ErrorType = "System";
                return ResponseQuoteModel;
            }
        }
    }
}
