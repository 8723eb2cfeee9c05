/*
 * Declares lookup, listing, add, update, delete and a name check for quote kinds.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
   public interface IQuoteKindRepository
    {
        QuoteKindModel GetQuoteKindByQuoteKindID(int quoteKindId);
       IList<QuoteKindModel> GetAllQuoteKind();
       int AddNewQuoteKind(QuoteKindModel quoteKindModel);
       bool UpdateQuoteKind(QuoteKindModel quoteKindModel);
       bool DeleteQuoteKind(int quoteKindId);
       /// <summary>
       /// Takes the quote kind ID together with the name to check.
       /// </summary>
       bool IsQuoteKindNameExists(int quoteKindId,string quoteKindName);
    }
}
