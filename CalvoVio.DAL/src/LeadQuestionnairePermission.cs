/*
 * Same questionnaire, relation type and order fields as LeadFlowQuestionnairePermission, but with
 * no LeadFlowID, so these rows are not tied to a flow.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class LeadQuestionnairePermission : BaseModel<int?>
    {
        [Key]
        public int LeadQuestionnairePermissionID { get; set; }
        public int? QuestionaryID { get; set; }
        public int? RelationTypeID { get; set; }
        public int? OrderIndex { get; set; }
    }
}
