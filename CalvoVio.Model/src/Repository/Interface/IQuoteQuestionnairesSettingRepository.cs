/*
 * Declares reads and one bulk write for QuoteQuestionnaireSettingModel records; most of the reads
 * are looked up by a pair of integer ids for quote category and quote kind.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuoteQuestionnairesSettingRepository
    {
        IList<QuoteQuestionnaireSettingModel> GetQuoteQuestionnaireMetrix();
        /// <summary>
        /// The only write here takes a whole list in one call and answers with a single bool, not
        /// one result per item.
        /// </summary>
        bool AddQuoteQuestionnaireSettingMultiple(IList<QuoteQuestionnaireSettingModel> quotequestionnairesettingModel);
        QuoteQuestionnaireSettingModel GetQuoteQuestionnaireSettingByQuoteCategoryAndQuoteKind(int quotecategoryId, int quotekindId);
        IList<QuoteQuestionnaireSettingModel> GetQuestionnaireName(int quotecategoryId, int quotekindId);
        IList<QuoteQuestionnaireSettingModel> GetAllQuoteQuestionnaireMetrixList();
        QuoteQuestionnaireSettingModel GetQuoteQuestionnaireSettingByQuoteCategoryAndQuoteKindInWizard(int quotecategoryId, int quotekindId);
        QuoteQuestionnaireSettingModel GetQuoteQuestionnaireSettingByQuote(int quotecategoryId, int quotekindId);
    }
}
