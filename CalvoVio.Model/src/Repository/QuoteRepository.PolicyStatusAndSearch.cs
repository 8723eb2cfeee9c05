/*
 * Deletes quotes, changes selected quote fields, sets the status of one quote or of every quote
 * linked to a policy, and runs two paged quote searches through stored procedures. The update
 * methods load the entity from dataContext, change its fields and hand it to the inherited Update,
 * while the delete goes through the inherited GetBy and Delete. Status updates stamp UpdatedUser
 * from SessionHelper.UserID and UpdatedAt with local time. The searches clean up the search text,
 * turning a null, "null" or prefix-only input into null, and pass it with paging and sort values
 * to the procedure. Every method logs a failure through ErrorLogHandling.SaveError and then throws
 * the exception again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using System.Data.SqlClient;
using System.Data.Entity;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.Helper;
using System.Linq.Expressions;
using System.Diagnostics;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
namespace CalvoVio.Model.Repository
{
    public partial class QuoteRepository : BaseRepository<Quote, CalvoVioDBContext>, IQuoteRepository
    {

        /// <summary>
        /// Delete the quote details by using quote id
        /// </summary>
        /// <param name="quoteid"></param>
        /// <returns></returns>
        public bool DeleteQuotebyQuoteId(int quoteid)
        {
            // Assigned only on the nonzero-id path; the zero-id path returns before it is read.
            Quote quoteObj;

            try
            {
                // An id of 0 returns false without a lookup; any other id reaches the true return,
                // whether or not a quote was found and deleted.
                if (quoteid != 0)
                {
                    quoteObj = GetBy(q => q.QuoteID == quoteid);
                    // A missing quote is skipped quietly, so the caller gets true for an id that
                    // matched nothing.
                    if (quoteObj != null)
                    {
                        Delete(quoteObj);
                    }
                }
                else
                {
                    return false;
                }

                return true;
            }
            catch (Exception exceptionObj)
            {

                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // SaveError takes an empty first argument, the "System" user, a location label,
                // the stack trace, the message and a fixed description.
                objErrorLogHandling.SaveError("", "System",
                         "QuoteRepository/DeleteQuotebyQuoteId", exceptionObj.StackTrace.ToString(), exceptionObj.Message.ToString(), "Error generating at DeleteQuotebyQuoteId");

                // After logging, the exception still reaches the caller, so a false result only
                // ever means a zero id.
                throw exceptionObj;
            }

        }

        /// <summary>
        /// Update Quote By Policy
        /// </summary>
        /// <param name="quoteModel"></param>
        /// <returns></returns>
        public bool UpdateQuoteByPolicy(QuoteModel quoteModel)
        {
            try
            {
                // FirstOrDefault yields null for an unknown id; the next line then raises a
                // NullReferenceException, which the general catch logs and throws again.
                var quoteObj = dataContext.Quotes.FirstOrDefault(q => q.QuoteID == quoteModel.QuoteID);
                // The filter already guarantees this value, so the key is left as it was.
                quoteObj.QuoteID = quoteModel.QuoteID;

                // Only values the model supplies (non-null) overwrite the stored ones; a null in
                // the model keeps the stored Date, EmployeeID or ReminderDate.
                if (quoteModel.Date != null)
                {
                    quoteObj.Date = quoteModel.Date;
                }
                // updated Employee ID into Quote
                if (quoteModel.EmployeeID != null)
                {
                    quoteObj.EmployeeID = quoteModel.EmployeeID;
                }
                if (quoteModel.ReminderDate != null)
                {
                    quoteObj.ReminderDate = quoteModel.ReminderDate;
                }

                // Always set, even when no other field changed; this method does not set
                // UpdatedUser, unlike the status updates below.
                quoteObj.UpdatedAt = System.DateTime.Now;

                Update(quoteObj);
                return true;

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Each entity's header line replaces the text built so far, so the logged text
                // holds the last failing entity's header followed by its property errors.
                var errorMessages = string.Empty;
                foreach (var validationError in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationError.Entry.Entity.GetType().Name, validationError.Entry.State);

                    foreach (var error in validationError.ValidationErrors)
                    {
                        // One line is appended per failed property, e.g. a new line then -
                        // Property: "Name", Error: "The Name field is required.".
                        errorMessages += Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                error.PropertyName, error.ErrorMessage);
                    }
                }

                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System",
                          "QuoteRepository/UpdateQuoteByPolicy", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);

                // Validation failures are logged with the detailed text rather than the fixed
                // description, then passed on to the caller.
                throw dbEx;
            }
            catch (Exception exceptionObj)
            {

                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System",
                          "QuoteRepository/UpdateQuoteByPolicy", exceptionObj.StackTrace.ToString(), exceptionObj.Message.ToString(), "Error generating at Update Quote By Policy");

                throw exceptionObj;
            }
        }

        /// <summary>
        /// Update the final policy status by using policy id
        /// </summary>
        /// <param name="policyId"></param>
        /// <param name="statusId"></param>
        /// <returns></returns>
        public bool UpdateFinalPolicyStatusByPolicyId(int policyId, int statusId)
        {
            try
            {
                // ToList runs the link query once and fetches all QuoteIDs before any quote is
                // changed inside the loop.
                var policyLinkedQuotes = dataContext.PolicyAssignQuotes.Where(objp => objp.PolicyID == policyId).Select(objp => objp.QuoteID).ToList();
                // A policy with no linked quotes changes nothing and still returns true.
                if (policyLinkedQuotes.Count > 0)
                {
                    foreach (int quoteid in policyLinkedQuotes)
                    {
                        // Each linked quote is loaded on its own; an id with no Quotes row gives
                        // null, and the update then fails into the general catch.
                        var quoteObj = dataContext.Quotes.FirstOrDefault(p => p.QuoteID == quoteid);
                        quoteObj.QuoteID = quoteObj.QuoteID;
                        // All linked quotes receive the same status, e.g. policy 7 linked to
                        // quotes 3 and 9 sets both to statusId.
                        quoteObj.StatusID = statusId;
                        quoteObj.UpdatedUser = SessionHelper.UserID;
                        quoteObj.UpdatedAt = System.DateTime.Now;
                        // Update runs once per quote, so a failure partway through leaves the
                        // earlier quotes already passed to Update.
                        this.Update(quoteObj);
                    }
                }
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var errorMessages = string.Empty;
                foreach (var validationError in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationError.Entry.Entity.GetType().Name, validationError.Entry.State);

                    foreach (var error in validationError.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                error.PropertyName, error.ErrorMessage);
                    }
                }

                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System",
                         "QuoteRepository/UpdateQuoteByPolicy", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);

                throw dbEx;
            }
            catch (Exception exceptionObj)
            {

                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System",
                      "QuoteRepository/UpdateFinalPolicyStatusByPolicyId", exceptionObj.StackTrace.ToString(), exceptionObj.Message.ToString(), "Error generating at UpdateFinalPolicyStatusByPolicyId");

                throw exceptionObj;
            }
        }


        /// <summary>
        /// Runs the dbo.GetSearchQuote procedure for one page of quotes, after stripping an
        /// optional Q# prefix and turning punctuation into commas.
        /// </summary>
        public IList<QuoteModel> GetSearchQuoteDetails(string searchString, int pageNo, int pageSizeCount, bool sortOrder, string sortName)
        {

            try
            {
                // The flag starts at 1 and the prefix branch sets it to 1 again, so this search
                // always sends 1; the prefix only affects the text.
                int quoteFlag = 1;
                if (searchString != null && searchString != "null")
                {
                    // Inputs shorter than two characters are compared whole, so "Q" stays "Q" and
                    // is not stripped.
                    string check = searchString.Length >= 2 ? searchString.Substring(0, 2) : searchString;
                    // The comparison is case-sensitive, which is why both "Q#" and "q#" are
                    // listed; "Q#123" becomes "123".
                    if (check == "Q#" || check == "q#")
                    {
                        quoteFlag = 1;
                        searchString = searchString.Substring(2);
                    }
                }
                else
                {
                    // A null input stays null; the literal text "null", as sent by some callers,
                    // is treated the same way.
                    searchString = null;
                }
                // A prefix-only input such as "q#" is empty after stripping and becomes null here,
                // so the procedure gets no search text.
                if (string.IsNullOrEmpty(searchString) || searchString == "null")
                {
                    searchString = null;
                }
                if (searchString != null)
                {
                    // Spaces and the listed punctuation become commas, e.g. "Q#12 ab.cd" turns
                    // into "12,ab,cd"; characters not listed, such as '#' or '-', stay unchanged.
                    searchString = searchString.
                        Replace(' ', ',').
                        Replace(',', ',').
                        Replace('.', ',').
                        Replace(
                    '<', ',').
                        Replace('>', ',').
                        Replace('|', ',').
                        Replace('(', ',').
                        Replace(')', ',').
                        Replace('{', ',').
                        Replace('}', ',').
                        Replace('[', ',').
                        Replace(']', ',').
                        Replace('@', ',').
                        Replace('$', ',').
                        Replace('%', ',').
                        Replace(
                    '&', ',').
                        Replace(
                    ';',
                    ',').
                    Replace(':', ',').
                    Replace(
                    '?',
                    ',').
                    Replace(
                    '/',
                    ',').
                    Replace(
                    '"',
                    ',');
                }


                List<QuoteModel> quoteDetails = new List<QuoteModel>();
                // The parameters bind to @p0 to @p5 by position in this order: text, page number,
                // page size, sort direction, sort column and flag; result columns map to
                // QuoteModel properties by name.
                var QuoteObj = dataContext.Database.SqlQuery<QuoteModel>("dbo.GetSearchQuote @p0,@p1,@p2,@p3,@p4,@p5",

                                               searchString, pageNo, pageSizeCount, sortOrder, sortName, quoteFlag);
                // The query runs when ToList enumerates it; each row is copied into a new
                // QuoteModel, and Distinct compares them with QuoteModel's own equality.
                quoteDetails = QuoteObj.Select(policyObj => new QuoteModel
                        {
                            QuoteID = policyObj.QuoteID,
                            PolicyID = policyObj.PolicyID,
                            ExternalReference = policyObj.ExternalReference,
                            ExternalRelationID = policyObj.ExternalRelationID,
                            LeadID = policyObj.LeadID,
                            EmployeeID = policyObj.EmployeeID,
                            QuoteCategoryID = policyObj.QuoteCategoryID,
                            CategoryName = policyObj.CategoryName,
                            StatusName = policyObj.StatusName,
                            StatusID = policyObj.StatusID,
                            CreatedAt = policyObj.CreatedAt,
                            CreatedUser = policyObj.CreatedUser,
                            UpdatedAt = policyObj.UpdatedAt,
                            UpdatedUser = policyObj.UpdatedUser,
                            RelationID = policyObj.RelationID,
                            RelationName = policyObj.RelationName,
                            count = policyObj.count,
                            Date = policyObj.Date,
                            Comments = policyObj.Comments,
                            ReminderDate = policyObj.ReminderDate,
                            IsFinalQuote = policyObj.IsFinalQuote,
                            Name = policyObj.Name
                        }).Distinct().ToList();



                // The list is already materialized, so the caller can use it after the context is
                // gone.
                return quoteDetails;
            }
            catch (Exception exec)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System",
                         "QuoteRepository/GetSearchQuoteDetails", exec.StackTrace.ToString(), exec.Message.ToString(), "Error generating at GetSearchQuoteDetails");

                throw exec;
            }
        }



        /// <summary>
        /// Runs dbo.GetSearchResultForQuoteAndPolicy for one page, using a leading '#' to switch
        /// the flag sent to the procedure.
        /// </summary>
        public IList<QuoteModel> GetSearchResultForQuoteAndPolicy(string searchString, int pageNo, int pageSizeCount, bool sortOrder, string sortName)
        {

            try
            {
                // The flag stays 0 unless the text starts with '#', so plain text and "#" text
                // reach the procedure with different flags.
                int quoteFlag = 0;
                if (searchString != null && searchString != "null")
                {
                    // Only the first character is checked, e.g. "#105" gives flag 1 and text
                    // "105", while "105" keeps flag 0.
                    string check = searchString.Length >= 1 ? searchString.Substring(0, 1) : searchString;
                    if (check == "#")
                    {
                        quoteFlag = 1;
                        searchString = searchString.Substring(1);
                    }
                }
                else
                {
                    searchString = null;
                }
                if (string.IsNullOrEmpty(searchString) || searchString == "null")
                {
                    searchString = null;
                }
                // Punctuation is replaced only when the text left after the prefix still holds a
                // '#', e.g. "a#b c" becomes "a#b,c" while "#a b" is sent as "a b".
                if ((!string.IsNullOrEmpty(searchString)) && (searchString.Contains('#')))
                {

                    searchString = searchString.
                        Replace(' ', ',').
                        Replace(',', ',').
                        Replace('.', ',').
                        Replace(
                    '<', ',').
                        Replace('>', ',').
                        Replace('|', ',').
                        Replace('(', ',').
                        Replace(')', ',').
                        Replace('{', ',').
                        Replace('}', ',').
                        Replace('[', ',').
                        Replace(']', ',').
                        Replace('@', ',').
                        Replace('$', ',').
                        Replace('%', ',').
                        Replace(
                    '&', ',').
                        Replace(
                    ';',
                    ',').
                    Replace(':', ',').
                    Replace(
                    '?',
                    ',').
                    Replace(
                    '/',
                    ',').
                    Replace(
                    '"',
                    ',');

                }

                List<QuoteModel> quoteDetails = new List<QuoteModel>();
                // Same parameter order as the quote search, with the flag set to 0 or 1 by the
                // prefix check.
                var QuoteObj = dataContext.Database.SqlQuery<QuoteModel>("dbo.GetSearchResultForQuoteAndPolicy @p0,@p1,@p2,@p3,@p4,@p5",

                                               searchString, pageNo, pageSizeCount, sortOrder, sortName, quoteFlag);
                // Same row copy and Distinct as in GetSearchQuoteDetails, run when ToList
                // enumerates the query.
                quoteDetails = QuoteObj.Select(policyObj => new QuoteModel
                {
                    QuoteID = policyObj.QuoteID,
                    PolicyID = policyObj.PolicyID,
                    ExternalReference = policyObj.ExternalReference,
                    ExternalRelationID = policyObj.ExternalRelationID,
                    LeadID = policyObj.LeadID,
                    EmployeeID = policyObj.EmployeeID,
                    QuoteCategoryID = policyObj.QuoteCategoryID,
                    CategoryName = policyObj.CategoryName,
                    StatusName = policyObj.StatusName,
                    StatusID = policyObj.StatusID,
                    CreatedAt = policyObj.CreatedAt,
                    CreatedUser = policyObj.CreatedUser,
                    UpdatedAt = policyObj.UpdatedAt,
                    UpdatedUser = policyObj.UpdatedUser,
                    RelationID = policyObj.RelationID,
                    RelationName = policyObj.RelationName,
                    count = policyObj.count,
                    Date = policyObj.Date,
                    Comments = policyObj.Comments,
                    ReminderDate = policyObj.ReminderDate,
                    IsFinalQuote = policyObj.IsFinalQuote,
                    Name = policyObj.Name
                }).Distinct().ToList();



                return quoteDetails;
            }
            catch (Exception exec)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System",
                          "QuoteRepository/GetSearchResultForQuoteAndPolicy", exec.StackTrace.ToString(), exec.Message.ToString(), "Error generating at Get Search Result For Quote And Policy");
                throw exec;
            }
        }


        /// <summary>
        /// Sets one quote's status and records who changed it and when.
        /// </summary>
        public bool UpdateQuoteStatusByQuoteId(int quoteId, int? statusId)
        {
            try
            {
                // An unknown quoteId gives null here, and the next line then fails into the
                // general catch.
                var quoteObj = dataContext.Quotes.FirstOrDefault(q => q.QuoteID == quoteId);
                // Convert.ToInt32 turns a null statusId into 0, so a missing status is stored as 0
                // rather than rejected.
                quoteObj.StatusID = Convert.ToInt32(statusId);
                quoteObj.UpdatedUser = SessionHelper.UserID;
                quoteObj.UpdatedAt = System.DateTime.Now;
                this.Update(quoteObj);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var errorMessages = string.Empty;
                foreach (var validationError in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationError.Entry.Entity.GetType().Name, validationError.Entry.State);

                    foreach (var error in validationError.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                error.PropertyName, error.ErrorMessage);
                    }
                }

                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // Both catches log under the "QuoteRepository/UpdateFinalQuote" label, so log
                // entries from this method appear under that name.
                objErrorLogHandling.SaveError("", "System",
                    "QuoteRepository/UpdateFinalQuote", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);

                throw dbEx;
            }
            catch (Exception exceptionObj)
            {

                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System",
                  "QuoteRepository/UpdateFinalQuote", exceptionObj.StackTrace.ToString(), exceptionObj.Message.ToString(), "Error generating at Update Final Quote");

                throw exceptionObj;
            }
        }

    }
}
