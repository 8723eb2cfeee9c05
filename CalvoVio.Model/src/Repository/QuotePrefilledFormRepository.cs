/*
 * Supplies a prefilled-form model for a quote through a repository typed over Quote entities. Its
 * single method returns a newly constructed PreFilledFormByLeadQuoteModel without querying the
 * context, and any exception is logged through ErrorLogHandling and rethrown to the caller.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Web;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    public class QuotePrefilledFormRepository : BaseRepository<Quote, CalvoVioDBContext>, IQuotePrefilledFormRepository
    {
        /// <summary>
        /// Get Prefilled Form By QuoteID
        /// </summary>
        /// <param name="quoteId"></param>
        /// <returns></returns>
        public PreFilledFormByLeadQuoteModel GetPrefilledFormByQuoteID(int quoteId)
        {
            try
            {
                // The model is returned with its default values; quoteId is not read anywhere in
                // the method.
                PreFilledFormByLeadQuoteModel lst = new PreFilledFormByLeadQuoteModel();
                return lst;
            }
            catch(Exception ex)
            {
                ErrorLogHandling elog = new ErrorLogHandling();
                elog.SaveError("", "System", "QuotePrefilledFormRepository/GetPrefilledFormByQuoteID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Prefilled Form By QuoteID in QuotePrefilledFormRepository");
                throw ex;
            }
        } // End method
    } // End class
} // End namespace
