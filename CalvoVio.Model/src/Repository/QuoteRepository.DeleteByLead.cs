/*
 * Deletes one quote tied to a lead by looking up the first matching QuoteID, reloading that quote
 * through the base repository and deleting it, logging any exception before rethrowing it.
 */
namespace CalvoVio.Model.Repository
{
    #region Application Class
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.ErrorHanddling;
    using CalvoVio.Helper;
    using CalvoVio.Model.Repository.Interface;
    using System;
    using System.Data.Entity;
    using System.Linq;
    using System.Data;
    using System.Transactions;
    #endregion

    /// <summary>
    /// This class has functions for dealing with repository
    /// </summary>
    public partial class QuoteRepository : BaseRepository<Quote, CalvoVioDBContext>, IQuoteRepository
    {
        /// <summary>
        /// Function to  delete Quote by lead id
        /// </summary>
        /// <param name="leadsId">LeadId</param>
        /// <returns>Bolean True or False</returns>
        public bool DeleteQuotebyLeadId(int leadsId)
        {
            try
            {
                Quote Quotebj;
                // Zero is treated as no lead, so the method returns false without querying.
                if (leadsId != 0)
                {
                    // FirstOrDefault on an int gives 0 when no quote has this LeadID; if several
                    // match, only the first is deleted.
                    int QuoteID = dataContext.Quotes.Where(q => q.LeadID == leadsId).Select(q => q.QuoteID).FirstOrDefault();
                    if (QuoteID != 0)
                    {
                        Quotebj = GetBy(q => q.QuoteID == QuoteID);
                        // If the reload finds nothing, nothing is deleted, yet the method still
                        // returns true.
                        if (Quotebj != null)
                        {
                            this.Delete(Quotebj);
                        }
                    }
                    else
                        return false;
                }
                else
                    return false;
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                // Records the message and stack trace under this method's name before the
                // exception goes back to the caller.
                objError.SaveError("", "System", "QuoteRepository/DeleteQuotebyLeadId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteQuotebyLeadId");
                throw ex;
            }

        }
    }
}
