/*
 * Entity linking a questionnaire and a relation type to a lead flow by key, with an optional
 * ordering index.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class LeadFlowQuestionnairePermission : BaseModel<int?>
    {
        [Key]
        public int LeadFlowQuestionnairePermissionID {get; set;}
        public int? QuestionaryID {get; set;}
        public int? RelationTypeID {get; set;}
        public int? OrderIndex {get; set;}
        /// <summary>
        /// Non-nullable, unlike the other link fields, so every row names a lead flow and an unset
        /// value reads 0.
        /// </summary>
        public int LeadFlowID {get; set;}
    }
}
