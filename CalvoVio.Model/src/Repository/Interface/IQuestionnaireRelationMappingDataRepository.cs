/*
 * Declares a single read that lists relation mapping data for one questionnaire ID.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuestionnaireRelationMappingDataRepository
    {
        IList<QuestionnaireRelationMappingDataModel> GetAllRelationByQuestionnaireID(int questionaryID);
    }
}
