/*
 * Declares listing by quote, lookup, add, update and delete for quote existing-situation records.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
   public interface IQuoteExistingSituationRepository
    {
       /// <summary>
       /// Returns a list, since one quote ID can have several records.
       /// </summary>
       IList<QuoteExistingSituationModel> GetQuoteExistingSituationByQuoteID(int quoteID);
       QuoteExistingSituationModel GetQuoteExistingSituationByQuoteExistingSituationID(int quoteexistingsituationId);
       int AddNewQuoteExistingSituation(QuoteExistingSituationModel quoteexistingsituationModel);
       bool UpdateQuoteExistingSituation(QuoteExistingSituationModel quoteexistingsituationModel);
       bool DeleteQuoteExistingSituation(int quoteexistingsituationId);
    }
}
