/*
 * Declares lookup, listing, add, update and delete for questionnaire categories.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuestionaryCategoryRepository
    {
        QuestionaryCategoryModel GetQuestionaryCategoryByQuestionaryCategoryID(int questionarycategoryId);
        IList<QuestionaryCategoryModel> GetAllQuestionaryCategory();
        /// <summary>
        /// Returns an int, where update and delete return a bool.
        /// </summary>
        int AddQusetionaryCategory(QuestionaryCategoryModel questionarycategoryModel);
        bool UpdateQuestionaryCategory(QuestionaryCategoryModel questionarycategoryModel);
        bool DeleteQuestionaryCategory(int questionarycategoryId);
        /// <summary>
        /// Takes the category ID together with the name to check.
        /// </summary>
        bool IsQuestionaryCategoryExists(int questionarycategoryId, string questionarycategoryName);
    }
}
