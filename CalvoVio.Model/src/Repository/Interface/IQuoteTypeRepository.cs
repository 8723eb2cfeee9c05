/*
 * Declares lookup, listing, add, update and delete for QuoteTypeModel records keyed by an int id,
 * plus an active-only list.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuoteTypeRepository
    {
        QuoteTypeModel GetQuoteTypeByQuoteTypeID(int quoteTypeId);
        IList<QuoteTypeModel> GetAllQuoteType();
        int AddNewQuoteType(QuoteTypeModel quoteTypeModel);
        bool UpdateQuoteType(QuoteTypeModel quoteTypeModel);
        bool DeleteQuoteType(int quoteTypeId);
        /// <summary>
        /// Shares its name with IQuoteRepository.IsQuoteTypeExists, which takes a single int?
        /// instead of an id and a name.
        /// </summary>
        bool IsQuoteTypeExists(int quoteTypeId, string quoteTypeName);
        IList<QuoteTypeModel> GetAllActiveQuoteTypes();
    }
}
