/*
 * Bundles a questionnaire filled in for an assignment: a list of QuestionsModel entries, header
 * fields such as id, title, status and relation, and, in the same flat class, the fields of one
 * answered question. It matches FillupQuestionsForSalesModel member for member and adds nullable
 * AssignmentID and RoadmapID.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class FillupQuestionsForAssignmentModel
    {
        /// <summary>
        /// QuestionSet is null until it is assigned, so code that enumerates it must check for null
        /// first.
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

        /// <summary>
        /// From here on, the fields describe one question and its answer; ids such as
        /// QuestionControlsID, QuestionDataTypeID and QuestionaryCategoryID are strings rather than
        /// numbers.
        /// </summary>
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
        public int? QuoteID { get; set; }
        public int? LeadID { get; set; }
        public bool? IsQuote { get; set; }
        public DateTime? dtValue { get; set; }
        /// <summary>
        /// AssignmentID and RoadmapID are the only members missing from the sales variant, and both
        /// are nullable, so either can be left unset.
        /// </summary>
        public int? AssignmentID { get; set; }
        public int? RoadmapID { get; set; }
    }
}
