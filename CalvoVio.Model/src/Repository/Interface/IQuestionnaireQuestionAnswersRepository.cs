/*
 * Declares storage for the per-question parts of a questionnaire answer. It has lookup by ID, full
 * listing, single add and update, listing by parent answer ID and batch update. Three batch add
 * methods exist: general, quote and a second quote-named one.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuestionnaireQuestionAnswersRepository
    {
        QuestionnaireQuestionAnswerModel GetQuestionnaireQuestionAnswerById(int questionnaireQuestionAnswerId);
        IList<QuestionnaireQuestionAnswerModel> GetAllQuestionnaireQuestionAnswer();
        /// <summary>
        /// Single add returns an int, while every batch method below returns a bool.
        /// </summary>
        int AddQuestionnaireQuestionAnswer(QuestionnaireQuestionAnswerModel questionnaireQuestionAnswerModel);
        bool UpdateQuestionnaireQuestionAnswer(QuestionnaireQuestionAnswerModel questionnaireQuestionAnswerModel);
        /// <summary>
        /// Lists question answers under one questionnaire answer ID.
        /// </summary>
        IList<QuestionnaireQuestionAnswerModel> GetAllQuestionnaireQuestionAnswerByQuestionnaireAnswersId(int queationnaireAnswerId);
        bool UpdateQuestionnaireQuestionAnswerMultiple(IList<QuestionnaireQuestionAnswerModel> questionnaireQuestionAnswerModel);
        /// <summary>
        /// Batch add taking an IList and reporting one bool for the whole list.
        /// </summary>
        bool AddQuestionnaireQuestionAnswerMultiple(IList<QuestionnaireQuestionAnswerModel> questionnaireQuestionAnswerModel);

        /// <summary>
        /// Same signature as the general batch add, separated for quote use.
        /// </summary>
        bool AddQuestionnaireQuestionAnswerForQuote(IList<QuestionnaireQuestionAnswerModel> questionnaireQuestionAnswerModel);

        /// <summary>
        /// A second quote-named batch add with the same signature as the one above.
        /// </summary>
        bool AddQuoteQuestionnaireQuestionAnswer(IList<QuestionnaireQuestionAnswerModel> questionnaireQuestionAnswerModel);
    }
}
