/*
 * Links a questionary and a relation type to an assignment; only AssignmentID is non-nullable, and
 * OrderIndex may be null.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class AssignmentQuestionnairePermission : BaseModel<int?>
    {
        [Key]
          public int AssignmentQuestionnairePermissionID { get; set; }

        public int? QuestionaryID { get; set; }

          public int? RelationTypeID { get; set; }

          public int? OrderIndex { get; set; }
          public int AssignmentID { get; set; }
    }
}
