/*
 * Reads the relation mappings stored for one questionnaire from the data context supplied by the
 * base repository. Each mapping becomes a model whose relation name is looked up from the
 * relations table, and the list is returned sorted by that name. Any failure is written to the
 * error log and then thrown again to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository
{
    public class QuestionnaireRelationMappingDataRepository : BaseRepository<QuestionnaireRelationMappingData, CalvoVioDBContext>, IQuestionnaireRelationMappingDataRepository
    {

        #region QuestionnaireRelationMappingData List

        public IList<QuestionnaireRelationMappingDataModel> GetAllRelationByQuestionnaireID(int questionaryID)
        {
            List<QuestionnaireRelationMappingDataModel> list;
            ErrorLogHandling errorLogHandling;
            IList<QuestionnaireRelationMappingDataModel> list2;
            try
            {
                // The query is only built here and runs when ToList is called below. RelationName
                // is taken from the first relation whose ID matches, or is null when no relation
                // matches.
                IQueryable<QuestionnaireRelationMappingDataModel> questionnaireRelationMappingDatas = from relation in dataContext.QuestionnaireRelationMappingDatas
                                                                                                 where relation.QuestionaryID == questionaryID
                                                                                                 select new QuestionnaireRelationMappingDataModel
                                                                                                 {
                                                                                                     RelationMappingID = relation.RelationMappingID,
                                                                                                     RelationID = relation.RelationID,
                                                                                                     QuestionaryID = relation.QuestionaryID,
                                                                                                     RelationName = (dataContext.Relations.Where((Relation q)=> q.RelationID == relation.RelationID).Select((Relation q) => q.RelationName).FirstOrDefault())
                                                                                                 };
                // Sorting and materialising happen in one database round trip. A questionnaire
                // with no mappings gives an empty list, not null.
                list = (from q in questionnaireRelationMappingDatas
                        orderby q.RelationName
                        select q).ToList();
                list2 = list;
            }
            catch (Exception exception)
            {
                errorLogHandling = new ErrorLogHandling();
                // The error is logged under the fixed user "System" before it is thrown again, so
                // the caller still receives the failure.
                errorLogHandling.SaveError("", "System", "QuestionnaireRelationMappingDataRepository/GetAllRelationByQuestionnaireID", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at Get All Relation By Questionnaire ID");
                throw exception;
            }
            return list2;
        }

        #endregion

    }
}
