/*
 * One stored answer to one question, joined with that question's label, options, required flag,
 * control, data type and category, so a single row carries both the answer and the question's
 * details.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class QuestionnaireQuestionAnswerModel
    {
        public int QuestionnaireQuestionsAnswersID { get; set; }
        public int QuestionnaireAnswersID { get; set; }
        public int QuestionID { get; set; }
        public string QuestionnaireQuestionAnswerData { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string FormFilledValue { get; set; }
        public string Options { get; set; }
        public string Label { get; set; }
        /// <summary>
        /// These ids are strings here, though QuestionsModel holds the control and data type ids as
        /// int.
        /// </summary>
        public string QuestionControlsID { get; set; }
        public string QuestionDataTypeID { get; set; }
        public string QuestionDataTypeName { get; set; }
        public string QuestionaryCategoryName { get; set; }
        public string QuestionaryCategoryID { get; set; }
        public bool Required { get; set; }
        public string Questions { get; set; }
        public string QuestionnaireAnswersIDList { get; set; }
    }
}
