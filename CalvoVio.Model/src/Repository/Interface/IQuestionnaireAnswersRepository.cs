/*
 * Declares storage for questionnaire answers. It covers single and batch add and update, listing
 * by relation ID and results by date range. Separate add methods exist for quote, quote version,
 * lead and assignment answers. Batch add methods take one model or a list of fill-up models and
 * return a List of ints rather than a single int.
 */
using CalvoVio.Model.DTO;
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuestionnaireAnswersRepository
    {
        QuestionnaireAnswerModel GetQuestionnaireAnswerById(int questionnaireAnswerId);
        IList<QuestionnaireAnswerModel> GetAllQuestionsAnswer();
        int AddQuestionnaireAnswer(QuestionnaireAnswerModel questionnaireAnswerModel);
        bool UpdateQuestionnaireAnswer(QuestionnaireAnswerModel questionnaireAnswerModel);
        IList<QuestionnaireAnswerModel> GetAllQuestionnaireAnswerByRelationId(int relationId);
        bool UpdateQuestionnaireAnswerMultiple(IList<QuestionnaireAnswerModel> questionnaireAnswerModel);
        /// <summary>
        /// Takes a single answer model yet returns a List of ints, one value per stored row.
        /// </summary>
        List<int> AddQuestionnaireAnswerMultiple(QuestionnaireAnswerModel questionnaireQuestionAnswerModel);
        /// <summary>
        /// Same signature as AddQuestionnaireAnswerMultiple, returning a List of ints.
        /// </summary>
        List<int> FinalAddQuestionnaireAnswerMultiple(QuestionnaireAnswerModel questionnaireQuestionAnswerModel);
        /// <summary>
        /// Both dates are nullable, so either bound of the range may be left open.
        /// </summary>
        IList<QuestionnaireResultModel> GetAllQuestionnaireResult(DateTime? startDate, DateTime? endDate);
        /// <summary>
        /// Takes one model and returns a List of ints, unlike UpdateQuestionnaireAnswerMultiple,
        /// which takes a list and returns a bool.
        /// </summary>
        List<int> FinalUpdateQuestionnaireAnswerMultiple(QuestionnaireAnswerModel questionnaireQuestionAnswerModel);
        bool DeleteQuestionnaireAnswer(int questionnaireAnswerId);
        int AddQuestionnaireAnswerForQuote(QuestionnaireAnswerModel questionnaireQuestionAnswerModel);
        /// <summary>
        /// This method and the next two take a list of FillupQuestionsForSalesModel instead of a
        /// single answer model.
        /// </summary>
        List<int> FinalAddQuestionnaireAnswerMultipleForQuote(IList<FillupQuestionsForSalesModel> questionnaireQuestionAnswerModel);
        List<int> FinalAddQuoteQuestionnaireAnswerMultiple(IList<FillupQuestionsForSalesModel> questionnaireQuestionAnswerModel);
        List<int> FinalAddLeadQuestionnaireAnswerMultiple(IList<FillupQuestionsForSalesModel> questionnaireQuestionAnswerModel);
        int AddLeadQuestionnaireAnswer(QuestionnaireAnswerModel questionnaireAnswerModel);
        int AddQuoteQuestionnaireAnswer(QuestionnaireAnswerModel questionnaireAnswerModel);
        /// <summary>
        /// Single-answer add for quote versions, returning an int like the lead and quote variants.
        /// </summary>
        int AddQuoteVersionQuestionnaireAnswer(QuestionnaireAnswerModel questionnaireAnswerModel);
        /// <summary>
        /// Assignment variant of the batch add, taking FillupQuestionsForAssignmentModel items.
        /// </summary>
        List<int> FinalAddAssignemntQuestionnaireAnswerMultiple(IList<FillupQuestionsForAssignmentModel> questionnaireQuestionAnswerModel);
        int AddAssignmentQuestionnaireAnswer(QuestionnaireAnswerModel questionnaireAnswerModel);
    }
}
