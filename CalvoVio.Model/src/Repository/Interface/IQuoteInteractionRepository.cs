/*
 * Declares quote interaction storage: listing by an id, lookup, two add methods and an update by
 * ID.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuoteInteractionRepository
    {
        IList<QuoteInteractionModel> GetAllQuoteInteraction(int id);
        QuoteInteractionModel GetQuoteIntractionByQuoteIntractionID(int intractionId);
        int AddNewQuoteInteraction(QuoteInteractionModel quoteinteractionModel);
        /// <summary>
        /// Separate add used from quote finalization, with the same signature as
        /// AddNewQuoteInteraction.
        /// </summary>
        int AddNewQuoteInteractionFromFinalizeQuote(QuoteInteractionModel quoteinteractionModel);
       /// <summary>
       /// Update returns an int instead of a bool.
       /// </summary>
       int UpdateQuoteInteractionById(QuoteInteractionModel quoteinteractionModel);
        /// <summary>
        /// Takes an interaction ID and a message ID string and returns a list of mail interaction
        /// models.
        /// </summary>
        List<FlowmailerInteractionModel> GetQuoteFlowmailerIntractionByQuoteIntractionID(int intractionId, string flowmailerMessageID);
    }
}
