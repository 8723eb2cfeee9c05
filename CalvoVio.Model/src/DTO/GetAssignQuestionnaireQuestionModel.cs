/*
 * One question assigned to a questionnaire, with its mapping ID, label, data type name, display
 * order and category.
 */
namespace CalvoVio.Model.DTO
{
    public class GetAssignQuestionnaireQuestionModel
    {
        public int QuestionaryMappingID { get; set; }
        public int QuestionaryID { get; set; }
        public int QuestionID { get; set; }
        public string Label { get; set; }
        public string QuestionDataTypeName { get; set; }
        public int DisplayOrder { get; set; }
        public int QuestionnaireCategoryID { get; set; }
    }
}
