/*
 * Declares package rows for a quote version: read by version id, single add returning an int,
 * delete by package id, and two list writes, one of them scoped to a version id.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuoteVersionPackageRepository
    {
        IList<QuoteVersionPackageModel> GetQuoteVersionPackageByQuoteVersionID(int quoteVersionID);
        int AddNewQuoteVersionPackage(QuoteVersionPackageModel quoteversionpackageModel);
        bool DeleteQuoteVersionPackage(int quoteversionPackageID);
        int putQuoteVersionPackage(List<QuoteVersionPackageModel> quoteversionpackageModel, int quoteVersionId);
        int AddNewFinalQuoteVersionPackage(List<QuoteVersionPackageModel> quoteversionpackageModellist);
    }
}
