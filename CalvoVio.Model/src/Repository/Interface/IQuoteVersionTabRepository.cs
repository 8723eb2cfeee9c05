/*
 * Declares a bulk update of QuoteVersionTabModel rows from a concrete List<T> and a read of the
 * assigned tabs by category id.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuoteVersionTabRepository
    {
        bool UpdateQuoteVersionTabData(List<QuoteVersionTabModel> quoteVersionTabs);
        IList<QuoteVersionTabModel> GetAllAssignTabByCategoryID(int categoryId);
    }
}
