/*
 * Declares the quote version counterpart of the quote questionnaire permission contract. It is
 * keyed by a questionnaire setting id instead of a questionnaire id and has the same add, update,
 * single lookup and void delete.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuoteVersionQuestionnairePermissionRepository
    {
        IList<QuoteVersionQuestionnairePermissionModel> GetAssignQuestionnaireToQuoteVersion(int questionarysettingID);
        IList<QuestionnaireModel> GetQuestionnaireNotAssignToQuoteVersion(int questionarysettingID);
        bool AddQuoteVersionQuestionnairePermission(QuoteVersionQuestionnairePermissionModel quoteVersionQuestionnaireModel);
        /// <summary>
        /// Both parameters are int, so a swapped pair still compiles; named arguments keep the
        /// order explicit.
        /// </summary>
        void DeleteQuestionnaireAssignToQuoteVersion(int quoteQuestionnaireSettingID, int questionaryID);
        bool UpdateQuoteVersionQuestionnairePermission(QuoteVersionQuestionnairePermissionModel quoteVersionQuestionnaireModel);
        QuoteVersionQuestionnairePermissionModel GetQuoteVersionQuestionnaireByQuoteVersionQuestionnaireID(int quoteVersionQuestionnaireID);
    }
}
