/*
 * For each quote in the input list, runs one database query on its QuoteID and builds QuoteModel
 * rows with names looked up from the related relation, type, category and status tables, plus
 * fields from the matching cancellation-reason rows. Each result list is wrapped in a new
 * QuoteModel's QuoteModelDetails, giving one wrapper per input item in input order. Any exception
 * is logged through ErrorLogHandling and then rethrown to the caller.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
#endregion
namespace CalvoVio.Model.Repository
{
    public partial class QuoteRepository : BaseRepository<Quote, CalvoVioDBContext>, IQuoteRepository
    {
        #region Quote


        /// <summary>
        /// Selects the quote details, including cancellation data, for each of the given quotes
        /// </summary>
        /// <returns></returns>
        public IList<QuoteModel> GetAllQuoteDetailsByQuoteIDForCancellation(IList<QuoteModel> quoteModel)
        {
            // A null input list makes the foreach throw, and that exception is logged and rethrown
            // like any other.
            try
            {
                // Duplicate input QuoteIDs are not merged, so each one gets its own wrapper and
                // its own query.
                IList<QuoteModel> _quoteModels = new List<QuoteModel>();               
                foreach (var q in quoteModel)
                {
                    // Each name lookup is a subquery that yields null when no row matches. The
                    // four cancellation fields each come from a separate subquery taking the first
                    // QuoteCancellationReasons row for the quote. The cast to int? makes
                    // QualityQuote null rather than zero when no such row exists.
                    var quote = dataContext.Quotes.Where(qut => qut.QuoteID == q.QuoteID)
                        .Select(qut => new QuoteModel
                        {
                            QuoteCategoryID = qut.QuoteCategoryID,
                            RelationID= qut.RelationID,
                            RelationName = dataContext.Relations.Where(r => r.RelationID == qut.RelationID).Select(p => p.RelationName).FirstOrDefault(),
                            QuoteID = qut.QuoteID,
                            QuoteType = qut.QuoteType,
                            QuoteTypeName = dataContext.QuoteTypes.Where(qt => qt.QuoteTypeID == qut.QuoteType).Select(qt => qt.QuoteTypeName).FirstOrDefault(),
                            CategoryName = dataContext.QuoteCategories.Where(c => c.QuoteCategoryID == qut.QuoteCategoryID).Select(c => c.CategoryName).FirstOrDefault(),
                            EmployeeID = qut.EmployeeID,
                            ExternalReference = qut.ExternalReference,
                            LeadID = qut.LeadID,
                            StatusID = qut.StatusID,
                            StatusName = dataContext.Status.Where(s => s.Id == qut.StatusID).Select(s => s.Name).FirstOrDefault(),
                            Comments = qut.Comments,
                            Date = qut.Date,
                            CreatedUser = qut.CreatedUser,
                            UpdatedUser = qut.UpdatedUser,
                            CreatedAt = qut.CreatedAt,
                            UpdatedAt = qut.UpdatedAt,
                            ReminderDate = qut.ReminderDate,
                            IsFinalQuote = qut.IsFinalQuote,
                            ExternalRelationID = qut.ExternalRelationID,
                            ExternalRelationName = dataContext.Relations.Where(r => r.RelationID == qut.ExternalRelationID).Select(p => p.RelationName).FirstOrDefault(),
                            IsSourceRecordResponseCode = qut.IsSourceRecordResponseCode,
                            CancellationComment= dataContext.QuoteCancellationReasons.Where(c => c.QuoteID == qut.QuoteID).Select(z=>z.CancellationComment).FirstOrDefault(),
                            CancellationReasonID= dataContext.QuoteCancellationReasons.Where(c => c.QuoteID == qut.QuoteID).Select(x=>x.CancellationReasonID).FirstOrDefault(),
                            QualityQuote = (int?)dataContext.QuoteCancellationReasons.Where(c => c.QuoteID == qut.QuoteID).Select(y=>y.QualityQuote).FirstOrDefault(),
                            QuoteCancellationReasonID= dataContext.QuoteCancellationReasons.Where(c => c.QuoteID == qut.QuoteID).Select(w => w.QuoteCancellationReasonID).FirstOrDefault()
                        }).OrderBy(qc => qc.QuoteID).ToList();
                    // Only QuoteModelDetails is set on the wrapper. For input IDs 5 and 99 where
                    // 99 has no quote, two wrappers come back, and the second holds an empty list.
                    var _quote = new QuoteModel();
                    _quote.QuoteModelDetails = quote;
                    _quoteModels.Add(_quote);
                }

                // Empty input returns an empty list without touching the database.
                return _quoteModels;

            }
            catch (Exception ex)
            {
                // Being dynamic, the SaveError call is bound at runtime.
                dynamic errorHanddling = new ErrorLogHandling();
                errorHanddling.SaveError("", "System", "QuoteRepository/GetAllQuoteDetailsByQuoteIDForCancellation", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Quote Details By QuoteID For Cancellation");
                // The stack trace and message are already saved in the log, so callers still
                // receive the failure.
                throw ex;
            }
        }
        #endregion


    }
}
