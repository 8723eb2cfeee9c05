/*
 * Result row for a saved answer set, joining answer id, questionnaire, relation and status with
 * the title, relation type and name, display name and audit fields; SaveCount is nullable here,
 * unlike in QuestionnaireAnswerModel.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class QuestionnaireResultModel
    {
        public int QuestionnaireAnswersID { get; set; }
        public int QuestionaryID { get; set; }
        public int RelationID { get; set; }
        public int? SaveCount { get; set; }
        public int StatusId { get; set; }
        public string RelationName { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }

        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }

        public string DisplayName { get; set; }
        public string Title { get; set; }
        public int RelationTypeID { get; set; }




    }
}
