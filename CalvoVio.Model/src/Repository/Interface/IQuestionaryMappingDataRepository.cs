/*
 * Declares reading and updating the questions mapped to a questionnaire. Updates can be one entry
 * or a list, and all questions of one questionnaire can be removed.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuestionaryMappingDataRepository
    {
        /// <summary>
        /// Takes the whole list of question field models in one call and reports one bool for it.
        /// </summary>
        bool UpdateQuestionnaireData(List<UpdateQuestinnaryFieldModel> Questions);
        IList<GetAssignQuestionnaireQuestionModel> GetAllAssignQuestionnaireByQuestionaryID(int questionaryId);
        bool UpdateQuestionnaireQuestionList(UpdateQuestinnaryFieldModel updateQuestionnaryFieldModel);
        UpdateQuestinnaryFieldModel GetAssignQuestionnaireQuestionByQuestionaryMappingID(int questionaryMappingID);
        /// <summary>
        /// Removal is keyed by questionnaire ID, not by mapping ID.
        /// </summary>
        bool deleteQuestionByQuestionaryID(int questionaryId);
    }
}
