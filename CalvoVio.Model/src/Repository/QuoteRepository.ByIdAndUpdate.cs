/*
 * Reads, updates and creates quote records through the repository's shared `dataContext`. A single
 * quote is read by running a stored procedure and mapping its first matching row to a
 * `QuoteModel`. The two update methods first turn the model's date strings into `DateTime` values,
 * then load the tracked `Quote` entity and copy a fixed set of fields onto it. They then hand the
 * entity to the base repository's `Update`. New quotes are created from an existing one by a
 * stored procedure whose name can come from app settings; that procedure returns a number. Every
 * method logs failures through `ErrorLogHandling.SaveError` and then rethrows, so callers still
 * see the exception.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Data;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Configuration;

namespace CalvoVio.Model.Repository
{
    public partial class QuoteRepository : BaseRepository<Quote, CalvoVioDBContext>, IQuoteRepository
    {
        /// <summary>
        /// Method to get Quote based on a  Quote Id
        /// </summary>
        /// <param name="quoteId"></param>
        /// <returns></returns>
        public QuoteModel GetQuoteByQuoteID(int quoteId)
        {
            try
            {
                // The procedure receives `quoteId` as `@p0`. The `Where` and `Select` then run in
                // memory on the rows it returns, so a row for a different id is dropped before
                // mapping.
                var data = dataContext.GetQuoteByQuoteIDDatas.SqlQuery("dbo.GetQuoteByQuoteID @p0",
                            quoteId).Where(qut => qut.QuoteID == quoteId).Select(qut => new QuoteModel
                            {
                                QuoteCategoryID=qut.QuoteCategoryID,
                                RelationID = qut.RelationID,
                                RelationName = qut.RelationName,
                                QuoteID = qut.QuoteID,
                                QuoteType = qut.QuoteType,
                                QuoteTypeName = qut.QuoteTypeName,
                                CategoryName = qut.CategoryName,
                                EmployeeID = qut.EmployeeID,
                                ExternalReference = qut.ExternalReference,
                                LeadID = qut.LeadID,
                                StatusID = qut.StatusID,
                                StatusName = qut.StatusName,
                                Comments = qut.Comments,
                                Date = qut.Date,
                                CreatedUser = qut.CreatedUser,
                                UpdatedUser = qut.UpdatedUser,
                                CreatedAt = qut.CreatedAt,
                                UpdatedAt = qut.UpdatedAt,
                                ReminderDate=qut.ReminderDate,
                                IsFinalQuote=qut.IsFinalQuote,
                                ExternalRelationID=qut.ExternalRelationID,
                                ExternalRelationName=qut.ExternalRelationName,
                                IsSourceRecordResponseCode=qut.IsSourceRecordResponseCode,
                            }).FirstOrDefault();
                // `FirstOrDefault` leaves this null when no returned row has the requested id, so
                // callers must handle a null model.
                return data;

            }
            catch (Exception ex)
            {
                CalvoVio.ErrorHanddling.ErrorLogHandling objErrorLogHandling = new CalvoVio.ErrorHanddling.ErrorLogHandling();
                // The error is logged with an empty first argument and the user "System" before
                // the rethrow below, so the stack trace is recorded at this point.
                objErrorLogHandling.SaveError("", "System", "QuoteRepository/GetQuoteByQuoteID",
                ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Quote By Quote ID");
                throw ex;
            }
        }

        /// <summary>
        /// Method to update Quote
        /// </summary>
        /// <param name="quoteModel"></param>
        /// <returns></returns>
        public bool UpdateQuote(QuoteModel quoteModel)
        {
            try
            {
                // When the string is null or empty, `quoteModel.ReminderDate` keeps whatever value
                // the caller already put in the model.
                if (!string.IsNullOrEmpty(quoteModel.stringReminderDate))
                {
                    try
                    {
                        // The string is split on '-' and rejoined in the given order and read as
                        // day-month-year, or by DateTime.Parse when it does not fit that form; if
                        // that rejects it too, the catch retries with the first two parts
                        // swapped, e.g. "05-13-2024" becomes "13-05-2024". Fewer than three parts
                        // throws IndexOutOfRangeException from both branches, which reaches the
                        // outer catch.
                        var str = quoteModel.stringReminderDate.Split('-');

                        string ReminderDateNew = str[0] + "-" + str[1] + "-" + str[2];
                        // A value such as "2024-05-13" fails the exact form, because its first
                        // part is not a day, and `DateTime.Parse` then reads it in the current
                        // culture. Parts after the third are dropped, so "1-2-2024-x" is parsed as
                        // "1-2-2024".
                        quoteModel.ReminderDate = DateTime.TryParseExact(ReminderDateNew, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(ReminderDateNew);
                    }
                    catch
                    {
                        var str = quoteModel.stringReminderDate.Split('-');

                        string ReminderDateNew = str[1] + "-" + str[0] + "-" + str[2];
                        // If this second parse also fails, its exception leaves the inner catch
                        // and reaches the outer `Exception` handler, which logs it and rethrows.
                        quoteModel.ReminderDate = DateTime.Parse(ReminderDateNew);
                    }
                   
                }

                // The quote date goes through the same split, exact-parse and swap fallback as the
                // reminder date above.
                if (!string.IsNullOrEmpty(quoteModel.stringDate))
                {
                    try
                    {
                        var str = quoteModel.stringDate.Split('-');

                        string DateNew = str[0] + "-" + str[1] + "-" + str[2];
                        quoteModel.Date = DateTime.TryParseExact(DateNew, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(DateNew);
                    }
                    catch
                    {
                        var str = quoteModel.stringDate.Split('-');

                        string DateNew = str[1] + "-" + str[0] + "-" + str[2];
                        quoteModel.Date = DateTime.Parse(DateNew);
                    }

                }
                // When no quote has this id, `quote` is null and the next line throws
                // `NullReferenceException`, which the outer catch logs and rethrows.
                Quote quote = dataContext.Quotes.FirstOrDefault(q => q.QuoteID == quoteModel.QuoteID);
                // Only the fields assigned here change; other columns such as `QuoteType` or
                // `Comments` keep their stored values.
                quote.QuoteID = quoteModel.QuoteID;
                quote.StatusID = quoteModel.StatusID;
                quote.EmployeeID = quoteModel.EmployeeID;
                // The model's `ReminderDate` is copied even when `stringReminderDate` was empty,
                // so the value the caller sent in the model is written as is.
                quote.ReminderDate = quoteModel.ReminderDate;
                quote.UpdatedUser = quoteModel.UpdatedUser;
                quote.IsFinalQuote = quoteModel.IsFinalQuote;
                quote.Date = quoteModel.Date;
                // `DateTime.Now` stamps the server's local time, not UTC.
                quote.UpdatedAt = DateTime.Now;
                quote.ExternalRelationID = quoteModel.ExternalRelationID;


                // The method returns true only when `Update` does not throw. Every failure path
                // rethrows, so it never returns false.
                Update(quote);
                return true;

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string debug = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // `debug` is reassigned for each failing entity rather than appended, so the
                    // logged text holds only the last entity's header and its property errors.
                    debug = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        debug += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);
                    }

                }
                CalvoVio.ErrorHanddling.ErrorLogHandling objErrorLogHandling1 = new CalvoVio.ErrorHanddling.ErrorLogHandling();

                objErrorLogHandling1.SaveError("", "System", "QuoteRepository/UpdateQuote",
                dbEx.StackTrace.ToString(), dbEx.Message.ToString(), debug);
                // The validation details are saved first, then the same exception object is thrown
                // on to the caller.
                throw dbEx;
            }
            catch (Exception ex)
            {
                CalvoVio.ErrorHanddling.ErrorLogHandling objErrorLogHandling = new CalvoVio.ErrorHanddling.ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "QuoteRepository/UpdateQuote",
                ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Quote");
                throw ex;
            }
        }

        /// <summary>
        /// Method to update Quote as Final
        /// </summary>
        /// <param name="quoteModel"></param>
        /// <returns></returns>
        public bool UpdateQuoteFinal(QuoteModel quoteModel)
        {
            try
            {
                // Only the reminder date is parsed here; `stringDate` is ignored and the quote's
                // `Date` is not touched by this method.
                if (!string.IsNullOrEmpty(quoteModel.stringReminderDate))
                {
                    try
                    {
                        var str = quoteModel.stringReminderDate.Split('-');

                        string ReminderDateNew = str[0] + "-" + str[1] + "-" + str[2];
                        quoteModel.ReminderDate = DateTime.TryParseExact(ReminderDateNew, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(ReminderDateNew);
                    }
                    catch
                    {
                        var str = quoteModel.stringReminderDate.Split('-');

                        string ReminderDateNew = str[1] + "-" + str[0] + "-" + str[2];
                        quoteModel.ReminderDate = DateTime.Parse(ReminderDateNew);
                    }
                   
                }

                Quote quote = dataContext.Quotes.FirstOrDefault(q => q.QuoteID == quoteModel.QuoteID);
                quote.QuoteType = quoteModel.QuoteType;
                quote.QuoteCategoryID = quoteModel.QuoteCategoryID;
                quote.IsFinalQuote  = quoteModel.IsFinalQuote ;
                quote.ReminderDate = quoteModel.ReminderDate;
                // Comments are HTML-decoded before saving, so "&amp;" in the model is stored as
                // "&".
                quote.Comments = System.Net.WebUtility.HtmlDecode(quoteModel.Comments);
                quote.UpdatedUser = quoteModel.UpdatedUser;
                quote.UpdatedAt = DateTime.Now;
                Update(quote);
                return true;

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string debug = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    debug = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        debug += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);
                    }

                }
                CalvoVio.ErrorHanddling.ErrorLogHandling objErrorLogHandling1 = new CalvoVio.ErrorHanddling.ErrorLogHandling();

                // This uses the same location tag as `UpdateQuote`, so log entries from the two
                // methods carry the same location text.
                objErrorLogHandling1.SaveError("", "System", "QuoteRepository/UpdateQuote",
                dbEx.StackTrace.ToString(), dbEx.Message.ToString(), debug);
                throw dbEx;
            }
            catch (Exception ex)
            {
                CalvoVio.ErrorHanddling.ErrorLogHandling objErrorLogHandling = new CalvoVio.ErrorHanddling.ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "QuoteRepository/UpdateQuote",
                ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Quote");
                throw ex;
            }
        }

        /// <summary>
        /// Runs the create-from-quote procedure with the given range, relation and status values
        /// and returns the number it yields, cast to int.
        /// </summary>
        public int AddNewQuotesFromQuote(string quotesPrefix, string RangeFrom, string RangeTo, int relationId, int userID, 
            bool isquote, string rdate, int employeeId, int externalRelationId, int statusId, int quoteId, string externalreferance, bool IsRosponceCode)
        {
            try
            {
                // This default is used whenever the app setting read below is missing or empty.
                var ProcedureName = "dbo.CreateNewQuotesFromQuote";
                CalvoVio.ErrorHanddling.ErrorLogHandling ObjCalvoVioErrorLogHandling = new CalvoVio.ErrorHanddling.ErrorLogHandling();
                try
                {

                    if (rdate != null && rdate != "")
                    {
                        // Month abbreviations are swapped case-sensitively, so "12-mrt-2024"
                        // becomes "12-Mar-2024" while "Mrt" is left unchanged.
                        rdate = rdate.ToString().Replace("mrt", "Mar").Replace("mei", "May").Replace("okt", "Oct");
                    }                  
                    // An empty or missing setting is only logged; execution continues with the
                    // default procedure name.
                    string spName = Convert.ToString(System.Web.Configuration.WebConfigurationManager.AppSettings["CreateNewQuotesFromQuote"]);
                    if (string.IsNullOrEmpty(spName))
                    {

                        ObjCalvoVioErrorLogHandling.SaveError("", "System", "QuoteRepository/AddNewQuotesFromQuote",
                     "null value is at CreateNewQuotesFromQuote in app.setting", "null value is at CreateNewQuotesFromQuote in app.setting",
                     "Error generating at Create NewQ uotes FromQuote getting app key value.");

                    }
                    else
                    {
                        ProcedureName = spName;
                    }
                }
                catch (Exception ex)
                {
                    // The rethrow lands in the outer catch of this method, so a failure here is
                    // logged twice.
                    ObjCalvoVioErrorLogHandling.SaveError("", "System", "QuoteRepository/AddNewQuotesFromQuote",
                   "null value is at CreateNewQuotesFromQuote in app.setting", "null value is at CreateNewQuotesFromQuote in app.setting",
                   "Error generating at Create NewQ uotes FromQuote getting app key value.");
                    throw ex;
                }
                // An empty date becomes null here, but the `@rdate` parameter below maps null back
                // to an empty string, so the procedure receives "" in both cases.
                if (rdate == "")
                {
                    rdate = null;
                }
                // The procedure name is inserted into the SQL text, while every value is bound
                // through a named `SqlParameter`. The arguments are passed by position, so their
                // order here must match the procedure's parameter list.
                var sql = "exec  " + ProcedureName + " @quotesPrefix, @RangeFrom, @RangeTo, @IsRosponceCode, @relationId, @rdate, "
                    + "@employeeId, @externalRelationId, @statusId, @userID, @isquote, @quoteId, @externalreferance";

                var parameters = new object[]
                {
                    new SqlParameter("@quotesPrefix", quotesPrefix ?? string.Empty),
                    new SqlParameter("@RangeFrom", RangeFrom ?? string.Empty),
                    new SqlParameter("@RangeTo", RangeTo ?? string.Empty),
                    new SqlParameter("@IsRosponceCode", IsRosponceCode.ToString()),
                    new SqlParameter("@relationId", relationId),
                    new SqlParameter("@rdate", rdate ?? string.Empty),
                    new SqlParameter("@employeeId", employeeId),
                    new SqlParameter("@externalRelationId", externalRelationId),
                    new SqlParameter("@statusId", statusId),
                    new SqlParameter("@userID", userID),
                    new SqlParameter("@isquote", isquote.ToString()),
                    new SqlParameter("@quoteId", quoteId),
                    new SqlParameter("@externalreferance", externalreferance ?? string.Empty)
                };

                // The first column of the first row is read as decimal. When the procedure returns
                // no rows, `FirstOrDefault` yields 0.
                var result = dataContext.Database.SqlQuery<decimal>(sql, parameters).FirstOrDefault();
                // The explicit cast drops any fraction, e.g. 12.7 becomes 12, and throws
                // `OverflowException` for values outside the int range.
                return (int)result;
            }
            catch (Exception ex)
            {
                CalvoVio.ErrorHanddling.ErrorLogHandling objErrorLogHandling = new CalvoVio.ErrorHanddling.ErrorLogHandling();
                // Unlike the other handlers, this one passes the result of
                // `CommanHelper.GetIPAddress` as the first logging argument instead of an empty
                // string.
                objErrorLogHandling.SaveError(CalvoVio.Model.Helper.CommanHelper.GetIPAddress(), "System", "QuoteRepository/AddNewQuotesFromQuote",
                 ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Quotes From Quote in Quote API Controller");
                throw ex;
            }
        }
    }
}
