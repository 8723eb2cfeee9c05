/*
 * Bundles a questionnaire filled in for a sale, with the question list, header fields and the flat
 * fields of one answered question, optionally tied to a quote or lead by nullable ids.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class FillupQuestionsForSalesModel
    {
        /// <summary>
        /// QuestionSet stays null until it is set, so enumerate it only after a null check.
        /// </summary>
        public List<QuestionsModel> QuestionSet { get; set; }
        public int QuestionaryID { get; set; }
        public int QuoteVersion { get; set; }
        public string Title { get; set; }
        public int QuestionnaireAnswersID { get; set; }
        public int RelationID { get; set; }
        public int StatusId { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public List<string> RelationList { get; set; }
        public int SaveCount { get; set; }
        public string DisplayName { get; set; }

        public int QuestionnaireQuestionsAnswersID { get; set; }
        public int QuestionID { get; set; }
        public string QuestionnaireQuestionAnswerData { get; set; }
        public string FormFilledValue { get; set; }
        public string Options { get; set; }
        public string Label { get; set; }
        public string Description { get; set; }
        public string QuestionControlsID { get; set; }
        public string QuestionDataTypeID { get; set; }
        public string QuestionDataTypeName { get; set; }
        public string QuestionaryCategoryName { get; set; }
        public string QuestionaryCategoryID { get; set; }
        public bool Required { get; set; }
        public string Questions { get; set; }
        public string QuestionnaireAnswersIDList { get; set; }
        public string QuAId { get; set; }
        /// <summary>
        /// QuoteID and LeadID are both nullable, so a record can carry neither link; IsQuote is a
        /// nullable bool with a third, unset state besides true and false.
        /// </summary>
        public int? QuoteID { get; set; }
        public int? LeadID { get; set; }
        public bool? IsQuote { get; set; }
        public DateTime? dtValue { get; set; }
    }
}
