/*
 * Maps a question into a questionnaire, keyed by QuestionaryMappingID, and carries the question's
 * label and data type name.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetAssignQuestionnaireQuestion
    {
        [Key]
        public int QuestionaryMappingID { get; set; }
        public int QuestionaryID { get; set; }
        public int QuestionID { get; set; }
        public string Label { get; set; }
        public string QuestionDataTypeName { get; set; }
        /// <summary>
        /// DisplayOrder is a required int, so it is 0 if never set.
        /// </summary>
        public int DisplayOrder { get; set; }
        public int QuestionnaireCategoryID { get; set; }
    }
}
