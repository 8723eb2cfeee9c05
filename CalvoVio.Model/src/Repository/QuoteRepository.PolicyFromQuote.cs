/*
 * Quote-to-policy operations on the shared dataContext, each of which logs any failure through
 * ErrorLogHandling and then rethrows it. IsCheckDeleteQuote looks up a quote by external reference
 * and probes six related tables for dependent rows. AddNewPolicyFromQuote runs a configurable
 * stored procedure to create a policy, then links the quote to the returned policy id.
 * GetAllQuotebyRelationId lists a relation's quotes through another procedure.
 * UpdateQuoteFromPlicy sets a quote's AssignedToPolicy flag and its update stamps.
 */
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Configuration;
namespace CalvoVio.Model.Repository
{
    public partial class QuoteRepository : BaseRepository<Quote, CalvoVioDBContext>, IQuoteRepository
    {


        /// <summary>
        /// To check delete quote or not.
        /// </summary>
        /// <param name="externalreference"></param>
        /// <returns></returns>
        public bool IsCheckDeleteQuote(string externalreference)
        {
            bool retreturn;
            try
            {

                // Projecting to QuoteID makes FirstOrDefault yield 0 rather than null when no
                // quote has this reference, so 0 is the not-found marker.
                var Quotid = dataContext.Quotes.Where(u => u.ExternalReference == externalreference).Select(t => t.QuoteID).FirstOrDefault();
                if (Quotid != 0)
                {
                    // Each of these six queries fetches only the first row, if any, that
                    // references the quote in a related table.
                    var b = dataContext.QuoteVersions.Where(p => p.QuoteID == Quotid).FirstOrDefault();
                    var c = dataContext.QuoteInteractions.Where(t => t.QuoteID == Quotid).FirstOrDefault();
                    var d = dataContext.QuoteFiles.Where(l => l.QuoteID == Quotid).FirstOrDefault();
                    var e = dataContext.QuoteAttachments.Where(i => i.QuoteID == Quotid).FirstOrDefault();
                    var f = dataContext.QuoteCancellationReasons.Where(i => i.QuoteID == Quotid).FirstOrDefault();
                    var g = dataContext.QuoteExistingSituations.Where(q => q.QuoteID == Quotid).FirstOrDefault();
                    // The result is false only when all six probes come back null. For example, a
                    // quote with one QuoteFiles row and nothing else sets d, so the method returns
                    // true.
                    if (b == null && c == null && d == null && e == null && f == null && g == null)
                    {
                        retreturn = false;

                    }
                    else
                    {
                        retreturn = true;
                    }
                }
                else
                {
                    // No quote matched the reference, so there is nothing to report as having
                    // dependent rows.
                    retreturn = false;
                }

            }
            catch (Exception dex)
            {
                // The stack trace and message are logged before the exception is rethrown to the
                // caller.
                var errormessage = new ErrorLogHandling();
                errormessage.SaveError("", "System", "QuoteRepository/IsCheckDeleteQuote",
                                       dex.StackTrace.ToString(),
                                        dex.Message.ToString(), "Error generating at Is Check Delete Quote Or Not.");      
                throw dex;


            }
            return retreturn;
        }
        /// <summary>
        /// To Add New Policy From Quote.
        /// </summary>
        /// <param name="quotesPrefix"></param>
        /// <param name="RangeFrom"></param>
        /// <param name="RangeTo"></param>
        /// <returns></returns>
        public int AddNewPolicyFromQuote(string quotesPrefix, string RangeFrom, string RangeTo, int relationId, int employeeID, int userID, bool isquote, int quoteID)
        {
            string spName;
            try
            {
                // This default procedure name stays in use when the app setting is missing or
                // empty.
                spName = "dbo.CreateNewPolicyFromQuote";
                var objErrorHandling = new ErrorLogHandling();
                try
                {
                // A non-empty CreateNewPolicyFromQuote app setting overrides the default procedure
                // name.
                var getResult1 = Convert.ToString(WebConfigurationManager.AppSettings["CreateNewPolicyFromQuote"]);
                    if (string.IsNullOrEmpty(getResult1))
                    {
                        // An empty setting is only logged; execution continues with the default
                        // name.
                        objErrorHandling.SaveError("", "System", "QuoteRepository/AddNewPolicyFromQuote",
                        "null value is at CreateNewPolicyFromQuote in app.setting",
                        "null value is at CreateNewQuotesFromQuote in app.setting", "Error generating at CreateNewPolicyFromQuote getting app key value.");
                    }
                    else
                        spName = getResult1;
                }
                catch (Exception objError)
                {
                    // A failure while reading configuration is logged here and rethrown, and the
                    // outer catch then logs it a second time.
                    objErrorHandling.SaveError("", "System", "QuoteRepository/AddNewPolicyFromQuote",
                    "null value is at CreateNewPolicyFromQuote in app.setting",
                    "null value is at CreateNewQuotesFromQuote in app.setting", "Error generating at CreateNewPolicyFromQuote getting app key value.");
                    throw objError;
                }
                // The procedure name is concatenated into the SQL text, while the seven arguments
                // are bound positionally as @p0 to @p6 in the order passed below.
                String Check = ("exec  " + spName + " @p0, @p1, @p2, @p3, @p4, @p5, @p6");
               
                    
                // Null strings are replaced by empty strings before binding. The first row is read
                // as a decimal, and FirstOrDefault gives 0 when the procedure returns no row.
                decimal getResult = this.dataContext.Database.SqlQuery<decimal>(Check, quotesPrefix ?? string.Empty, RangeFrom ?? string.Empty, RangeTo ?? string.Empty, relationId, employeeID, userID, isquote).
                    FirstOrDefault();
                // Convert.ToInt32 rounds a fractional decimal to the nearest integer, so a
                // returned 42.0 becomes policy id 42.
                int PId = Convert.ToInt32(getResult);
                // The link is built only after the procedure returns, because quoteID is not
                // passed to the procedure and the link needs the new policy id.
                var assignobj = new PolicyAssignQuoteModel();
                assignobj.QuoteID = quoteID;
                assignobj.PolicyID = PId;
                IPolicyAssignQuoteRepository policyassignuooterepo = new PolicyAssignQuoteRepository();
                policyassignuooterepo.AddQuoteToAssingPolicy(assignobj);
                return PId;


            }
            catch (Exception dex)
            {
                var errormessage = new ErrorLogHandling();
                errormessage.SaveError("", "System", "QuoteRepository/AddNewPolicyFromQuote",
                                       dex.StackTrace.ToString(),
                                        dex.Message.ToString(), "Error generating at Add New Policy From Quote");
                // Errors from the procedure call or from the linking step both end up here and are
                // rethrown after logging.
                throw dex;
            }
        }
        /// <summary>
        /// To Get All Quote.
        /// </summary>
        /// <param name="relationId"></param>
        /// <returns></returns>
        public IList<QuoteModel> GetAllQuotebyRelationId(int relationId)
        {
            List<QuoteModel> returnList;
            try
            {
                // SqlQuery maps the procedure's result columns onto QuoteModel properties by name.
                var qq = this.dataContext.Database.SqlQuery<QuoteModel>("dbo.GetAllQuoteByRelationID @p0", relationId).ToList();
                // Only five fields are copied into fresh models, so every other property keeps its
                // default value. The list is sorted by QuoteID in ascending order.
                returnList = qq.Select(qut => new QuoteModel()
                {
                    QuoteCategoryID = qut.QuoteCategoryID,
                    QuoteID = qut.QuoteID,
                    QuoteType = qut.QuoteType,
                    CategoryName = qut.CategoryName,
                    CreatedAt = qut.CreatedAt
                }).OrderBy(q => q.QuoteID).ToList();

                return returnList;
            }
            catch (Exception dex)
            {
                // The failure is logged and then rethrown to the caller.
                var errormessage = new ErrorLogHandling();
                errormessage.SaveError("", "System", "QuoteRepository/GetAllQuotebyRelationId",
                                       dex.StackTrace.ToString(),
                                        dex.Message.ToString(), "Error generating at Get All Quote by RelationId");
                throw dex;
            }
        }

        /// <summary>
        /// Update Quote.
        /// </summary>
        /// <param name="quoteId"></param>
        /// <returns></returns>
        public bool UpdateQuoteFromPlicy(int quoteId,bool IsAssignPolicy)
        {
            string SaveQuote = string.Empty;
            try
            {
                
                // When no quote has this id, quote is null and the assignment below throws. The
                // general catch then logs that exception and rethrows it.
                var quote = dataContext.Quotes.Where(q => q.QuoteID == quoteId).FirstOrDefault();
                quote.QuoteID = quoteId;
                quote.AssignedToPolicy = IsAssignPolicy;
                // The updating user comes from the session, and the timestamp uses local server
                // time.
                quote.UpdatedUser = SessionHelper.UserID;
                quote.UpdatedAt = DateTime.Now;
                // The modified entity is handed to the base repository's Update.
                Update(quote);
                // True is returned only when no exception was raised along the way.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException Dex)
            {
                // For each failing entity, a header naming its type and state is written, followed
                // by one line per property error.
                foreach (var validationResult in Dex.EntityValidationErrors)
                {
                    SaveQuote = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);

                    foreach (var error in validationResult.ValidationErrors)
                    {
                        SaveQuote += System.Environment.NewLine +
                                          string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                          error.PropertyName, error.ErrorMessage);
                    }
                }
                var errormessage = new ErrorLogHandling();
                // The assembled validation text is passed as the last argument, in place of the
                // fixed message that the general catch uses.
                errormessage.SaveError("", "System", "QuoteRepository/UpdateQuoteFromPlicy",
                                       Dex.StackTrace.ToString(),
                                        Dex.Message.ToString(), SaveQuote);
                throw Dex;
            }
            catch (Exception dex)
            {
                // Any other failure, including a missing quote, is logged with a fixed description
                // and rethrown.
                var errormessage = new ErrorLogHandling();
                errormessage.SaveError("", "System", "QuoteRepository/UpdateQuoteFromPlicy",
                                       dex.StackTrace.ToString(),
                                        dex.Message.ToString(), "Error generating at Update Quote From Plicy");
                throw dex;
            }
        }


    }
}
