/*
 * One permission row that ties an optional questionnaire (QuestionaryID) to an optional relation
 * type, with an OrderIndex for position and a Title. Audit fields come with it. Every link is
 * nullable, so a row can exist without either id.
 */
namespace CalvoVio.Model.DTO
{
    using System;

    public class LeadQuestionnairePermissionModel
    {
        public int LeadQuestionnairePermissionID { get; set; }
        public int? QuestionaryID { get; set; }
        public int? RelationTypeID { get; set; }
        public int? OrderIndex { get; set; }
        public string Title { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
    }
}
