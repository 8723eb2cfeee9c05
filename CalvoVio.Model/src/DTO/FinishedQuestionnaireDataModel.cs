/*
 * Summarises one answered questionnaire: its id, title, relation, status, creator and total
 * question count.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class FinishedQuestionnaireDataModel
    {
        public int QuestionaryID { get; set; }
        public string Title { get; set; }
        public bool IsActive { get; set; }
        public int RelationID { get; set; }
        public int RelationTypeID { get; set; }
        public int QuestionnaireAnswersID { get; set; }
        public int StatusId { get; set; }
        /// <summary>
        /// CreatedAt and CreatedUser are not nullable here, so unset values read as
        /// DateTime.MinValue and 0 rather than null.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public int CreatedUser { get; set; }
        public string DisplayName { get; set; }
        public int TotalQuestion { get; set; }
    }
}
