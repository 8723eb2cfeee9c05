/*
 * Links a questionnaire to a relation by id, with the relation's name.
 */
namespace CalvoVio.Model.DTO
{
    public class QuestionnaireRelationMappingDataModel
    {
        public int RelationMappingID { get; set; }
        public int QuestionaryID { get; set; }
        public int RelationID { get; set; }
        public string RelationName { get; set; }
    }
}
