/*
 * Entity that ties a questionnaire ID to a relation type ID with an OrderIndex; all three are
 * nullable, so a row can exist with any of them unset.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    using System.ComponentModel.DataAnnotations;

    public class QuoteQuestionnairePermission : BaseModel<Nullable<int>>
    {
        [Key]
        public int QuoteQuestionnairePermissionID { get; set; }
        public Nullable<int> QuestionaryID { get; set; }
        public Nullable<int> RelationTypeID { get; set; }
        public Nullable<int> OrderIndex { get; set; }
    }
}
