/*
 * Declares the contract for reading and changing permission records that link questionnaires to
 * quotes, exchanged as QuoteQuestionnairePermissionModel and QuestionnaireModel DTOs keyed by
 * integer ids.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuoteQuestionnairePermissionRepository
    {
        IList<QuoteQuestionnairePermissionModel> GetAssignQuestionnaireToQuote(int questionaryID);
        IList<QuestionnaireModel> GetQuestionnaireNotAssignToQuote(int questionaryID);
        bool AddQuoteQuestionnairePermission(QuoteQuestionnairePermissionModel quoteQuestionnaireModel);
        /// <summary>
        /// Returns void, so callers get no result to check, unlike the add and update methods here,
        /// which return bool.
        /// </summary>
        void DeleteQuestionnaireAssignToQuote(int questionnaireID, int relationTypeID);
        bool UpdateQuoteQuestionnairePermission(QuoteQuestionnairePermissionModel quoteQuestionnaireModel);
        QuoteQuestionnairePermissionModel GetQuoteQuestionnaireByQuoteQuestionnaireID(int quoteQuestionnaireID);
    }
}
