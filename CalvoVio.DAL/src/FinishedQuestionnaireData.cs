/*
 * Entity with no base class for a questionnaire with answers: questionnaire and answer IDs,
 * relation, status, creator, creation time, display name and question count.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Entity class to handle Questionnaire
    /// </summary>
    public class FinishedQuestionnaireData
    {
        [Key]
        public int QuestionaryID { get; set; }

        public string Title { get; set; }

        public bool IsActive { get; set; }

        public int RelationID { get; set; }

        public int RelationTypeID { get; set; }

        public int QuestionnaireAnswersID { get; set; }

        public int StatusId { get; set; }

        /// <summary>
        /// Non-nullable DateTime, so an unset value is DateTime.MinValue rather than null.
        /// </summary>
        public DateTime CreatedAt { get; set; }

        public int CreatedUser { get; set; }
        public string DisplayName { get; set; }
        public int TotalQuestion { get; set; }
    }
}
