/*
 * Declares question storage with lookup, listing, add, update and delete. It also reads
 * categories, controls and data types, and checks for attachments.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuestionsRepository
    {
        QuestionsModel GetQuestionByQuestionId(int questionId);
        IList<QuestionWithOtherDataModel> GetAllQuestions();
        int AddQuestions(QuestionsModel questionsModel);
        bool UpdateQuestions(QuestionsModel questionModel);
        bool DeleteQuestions(int questionId);
        IList<QuestionaryCategoryModel> GetAllQuestionnaryCategory();
        IList<QuestionControlModel> GetAllQuestionControl();
        /// <summary>
        /// Filters data types by control ID; GetAllQuestionDataType returns them unfiltered.
        /// </summary>
        IList<QuestionDataTypeModel> GetAllQuestionDataTypeByControlId(int controlId);
        IList<QuestionsModel> GetAllQuestionsByCategory();
        IList<QuestionDataTypeModel> GetAllQuestionDataType();
        /// <summary>
        /// Checks by question ID together with a question control ID.
        /// </summary>
        bool IsQuestionAttachmmentExists(int questionID, int questionControlsID);
    }
}
