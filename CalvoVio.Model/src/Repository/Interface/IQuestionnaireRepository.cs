/*
 * Declares questionnaire lookup, listings, add, update, delete, a detail check and a title check.
 * It also assembles fill-up question models for plain, sales, quote, lead and assignment use.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuestionnaireRepository
    {
        QuestionnaireModel GetQuestionnaireByQuestionaryId(int questionaryId);
        IList<QuestionaryWithOtherDataModel> GetAllQuestionnaire();
        int AddQuestionnaire(QuestionnaireModel questionnaireModel);
        bool UpdateQuestionnaire(QuestionnaireModel questionnaireModel);
        bool DeleteQuestionnaire(int questionaryId);
        bool IsQuestionnaireDetailExist(int questionaryId);
        bool IsQuestionnaireTitleExists(int questionaryId, string title);
        /// <summary>
        /// Returns the fill-up form of a questionnaire from its ID alone.
        /// </summary>
        FillupQuestionsModel GetQuestionnaireFillupQuestionByQuestionaryId(int questionaryId);
        IList<QuestionaryWithOtherDataModel> GetAllFillinFormQuestionnaire();
        /// <summary>
        /// Adds a relation id and a questionnaire answer id to the questionnaire ID to narrow the
        /// fill-up questions.
        /// </summary>
        FillupQuestionsModel GetQuestionnaireQuestionByQuestionaryIdAndRelationId(int questionaryId, int relationid,int questionnireanswerid);

        IList<QuestionnaireModel> GetAllQuestionnaireByRelationType();
        /// <summary>
        /// Takes questionnaire, version and a further qid, returning the sales fill-up model.
        /// </summary>
        FillupQuestionsForSalesModel GetQuestionnaireQuestionByQuestionaryId(int questionaryId, int versionId, int qid);
        IList<QuestionnaireModel> GetAllQuestionnaireByType();
        /// <summary>
        /// Quote variant keyed by questionnaire ID and quote ID.
        /// </summary>
        FillupQuestionsForSalesModel GetQuoteQuestionnaireQuestionByQuestionaryId(int questionaryId, int quoteId);
        
        /// <summary>
        /// Lead variant keyed by questionnaire ID and lead ID, with the same sales return type.
        /// </summary>
        FillupQuestionsForSalesModel GetLeadQuestionnaireQuestionByQuestionaryId(int questionaryId, int leadId);
        /// <summary>
        /// Assignment variant, also needing a roadmapid beside the assignment ID.
        /// </summary>
        FillupQuestionsForAssignmentModel GetAssignmentQuestionnaireQuestionByQuestionaryId(int questionaryId, int assignmentId, int roadmapid);

    }
}
