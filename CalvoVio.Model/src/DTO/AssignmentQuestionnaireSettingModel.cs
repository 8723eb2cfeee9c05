/*
 * Links a roadmap to an assignment and to its questionnaires, given both as an ID string and as a
 * single nullable ID with a title, plus audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class AssignmentQuestionnaireSettingModel
    {
        public int RoadmapID { get; set; }
        public int AssignmentID { get; set; }
        public string AssignmentName { get; set; }
        public string QuestionaryIDs { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }

        /// <summary>
        /// The single nullable questionnaire ID and title sit beside the QuestionaryIDs string,
        /// which carries several IDs.
        /// </summary>
        public Nullable<int> QuestionaryID { get; set; }
        public string Title { get; set; }
    }
}
