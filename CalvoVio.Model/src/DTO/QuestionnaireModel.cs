/*
 * Questionnaire definition with title, active and external flags, relation type and audit fields,
 * plus a relation mapping id and a RelationID that is held as a string here.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class QuestionnaireModel
    {
        public int QuestionaryID { get; set; }
        public string Title { get; set; }
        public bool IsActive { get; set; }
        public int RelationTypeID { get; set; }
        public bool IsExternal { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int RelationMappingID { get; set; }
        public string RelationID { get; set; }
    }
}
