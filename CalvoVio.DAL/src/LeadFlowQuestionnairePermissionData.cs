/*
 * Same key and link fields as LeadFlowQuestionnairePermission plus a Title string, so one object
 * carries the permission row together with its display text.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class LeadFlowQuestionnairePermissionData : BaseModel<int?>
    {
        [Key]
        public int LeadFlowQuestionnairePermissionID { get; set; }
        public int? QuestionaryID { get; set; }
        public int? RelationTypeID { get; set; }
        public int? OrderIndex { get; set; }
        public int LeadFlowID { get; set; }
        public string Title { get; set; }
    }
}
