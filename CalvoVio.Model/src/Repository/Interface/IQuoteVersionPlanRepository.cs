/*
 * Follows the package contract for QuoteVersionPlanModel rows with the same five shapes of method:
 * read by version id, single add, delete, a scoped list put and a final list add.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuoteVersionPlanRepository
    {
        IList<QuoteVersionPlanModel> GetQuoteVersionPlanByQuoteVersionID(int quoteVersionID);
        int AddNewQuoteVersionPlan(QuoteVersionPlanModel quoteversionplanModel);
        bool DeleteQuoteVersionPlan(int quoteversionPlanID);
        int PutQuoteVersionPlan(List<QuoteVersionPlanModel> quoteversionplanModel, int quoteVersionId);
        int AddNewFinalQuoteVersionPlan(List<QuoteVersionPlanModel> quoteversionplanModellist);
    }
}
