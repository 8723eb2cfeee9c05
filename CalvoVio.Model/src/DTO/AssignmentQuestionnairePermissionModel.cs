/*
 * Ties a questionnaire to a relation type at an order position, with a title and audit fields. It
 * also carries the assignment ID, a string of several questionnaire IDs and the assignment title.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class AssignmentQuestionnairePermissionModel
    {
        public int AssignmentQuestionnairePermissionID { get; set; }
        public Nullable<int> QuestionaryID { get; set; }
        public Nullable<int> RelationTypeID { get; set; }
        public Nullable<int> OrderIndex { get; set; }
        public string Title  { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }

        /// <summary>
        /// Unlike QuestionaryID, AssignmentID is non-nullable and reads 0 when unset;
        /// QuestionaryIDs packs several IDs into one string.
        /// </summary>
        public int AssignmentID { get; set; }
        public string QuestionaryIDs { get; set; }
        public string AssignmentTitle { get; set; }
    }
}
