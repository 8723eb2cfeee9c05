/*
 * Loads one quote by its ID and projects it into a QuoteModel, filling display names by looking up
 * the relation, quote type, category, employee, status and external relation in the same data
 * context. The query is only built here and runs when FirstOrDefault is called. Any exception is
 * logged through ErrorLogHandling and then rethrown. When no quote matches, the method returns
 * null.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using System;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.ErrorHanddling;
    using CalvoVio.Model.DTO;
    using CalvoVio.Model.Repository.Interface;
    using System;
    using System.Linq;

    public partial class QuoteRepository : BaseRepository<Quote, CalvoVioDBContext>, IQuoteRepository
    {

        /// <summary>
        /// Get Quote And Version Detail By Quote ID
        /// </summary>
        /// <param name="quoteId">Quote Id</param>
        /// <returns>QuoteModel</returns>
        public QuoteModel GetQuoteAndVersionDetailByQuoteID(int quoteId)
        {
            // Stays null unless the query finds a quote, so callers can test for null to detect a
            // missing ID.
            QuoteModel quoteModel = null;
            try
            {
                // Each lookup ends in FirstOrDefault, so a reference with no matching row gives a
                // null name and does not drop the quote. For example, a quote whose StatusID has
                // no Status row still comes back, with StatusName null. The Relations set is
                // searched three times, keyed by RelationID, EmployeeID and ExternalRelationID.
                var quote = dataContext.Quotes.Where(qut => qut.QuoteID == quoteId)
                                            .Select(qut => new QuoteModel
                                            {

                                                QuoteCategoryID = qut.QuoteCategoryID,
                                                RelationID = qut.RelationID,
                                                RelationName = dataContext.Relations.Where(r => r.RelationID == qut.RelationID).Select(p => p.RelationName).FirstOrDefault(),
                                                QuoteID = qut.QuoteID,
                                                QuoteType = qut.QuoteType,
                                                QuoteTypeName = dataContext.QuoteTypes.Where(qt => qt.QuoteTypeID == qut.QuoteType).Select(qt => qt.QuoteTypeName).FirstOrDefault(),
                                                CategoryName = dataContext.QuoteCategories.Where(c => c.QuoteCategoryID == qut.QuoteCategoryID).Select(c => c.CategoryName).FirstOrDefault(),
                                                EmployeeID = qut.EmployeeID,
                                                EmployeeName = dataContext.Relations.Where(r => r.RelationID == qut.EmployeeID).Select(r => r.RelationName).FirstOrDefault(),
                                                ExternalReference = qut.ExternalReference,
                                                LeadID = qut.LeadID,
                                                Comments = qut.Comments,
                                                Date = qut.Date,
                                                CreatedUser = qut.CreatedUser,
                                                UpdatedUser = qut.UpdatedUser,
                                                CreatedAt = qut.CreatedAt,
                                                UpdatedAt = qut.UpdatedAt,
                                                ReminderDate = qut.ReminderDate,
                                                StatusID = qut.StatusID,
                                                StatusName = dataContext.Status.Where(s => s.Id == qut.StatusID).Select(s => s.Name).FirstOrDefault(),
                                                IsFinalQuote = qut.IsFinalQuote,
                                                ExternalRelationID = qut.ExternalRelationID,
                                                ExternalRelationName = dataContext.Relations.Where(s => s.RelationID == qut.ExternalRelationID).Select(s => s.RelationName).FirstOrDefault(),

                                            });

                // Runs the query and takes the first matching quote, or null when none has this
                // ID.
                quoteModel = quote.FirstOrDefault();
            }
            catch (Exception ex)
            {
                // Logging happens before the rethrow, so the failure is recorded even if the
                // caller handles the exception.
                ErrorLogHandling erh = new ErrorLogHandling();
                // Records the method path, stack trace and message so the failing call can be
                // traced from the error log.
                erh.SaveError("", "System", "QuoteRepository/GetQuoteAndVersionDetailByQuoteID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Quote And Version Detail By Quote ID");

                // Rethrows after logging, so a database failure reaches the caller rather than
                // coming back as a null result.
                throw ex;
            }
            // A null return here means the quote was not found, not that an error occurred.
            return quoteModel;
        }
    }
}
