/*
 * Declares a settings matrix for QuoteVersionReportSettingModel: two whole-list reads, one bulk
 * add that answers with a single bool, and one lookup by quote category id and quote kind id.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuoteVersionReportSettingRepository
    {
        IList<QuoteVersionReportSettingModel> GetQuoteVersionReportMetrix();
        bool AddQuoteVersionReportSettingMultiple(IList<QuoteVersionReportSettingModel> quoteversionreportsettingModel);
        QuoteVersionReportSettingModel GetQuoteVersionReportSettingByQuoteCategoryAndQuoteKind(int quotecategoryId, int quotekindId);
        IList<QuoteVersionReportSettingModel> GetAllQuoteVersionReportMetrixList();
    }
}
