/*
 * One filled-in answer set for a questionnaire and a relation, with status, audit fields, save
 * count and display name, plus optional quote, lead, assignment and roadmap ids.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class QuestionnaireAnswerModel
    {
        public int QuestionnaireAnswersID { get; set; }
        public int QuestionaryID { get; set; }
        public int RelationID { get; set; }
        public int StatusId { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        /// <summary>
        /// Holds relation values as strings, unlike the single int RelationID, and stays null until
        /// set.
        /// </summary>
        public List<string> RelationList { get; set; }
        public int SaveCount { get; set; }
        public string DisplayName { get; set; }
        public int? QuoteVersion { get; set; }
        public int? QuoteID { get; set; }
        public int? LeadID { get; set; }
        public bool? IsQuote { get; set; }
        public int? AssignmentID { get; set; }     
     
        public int? RoadmapID { get; set; }
    }
}
