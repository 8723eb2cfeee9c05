/*
 * Entity with no base class holding a questionnaire's key, title, active and external flags,
 * relation type and display name.
 */
using System.ComponentModel.DataAnnotations;


namespace CalvoVio.DAL.Entity
{
    public class FillInFormQuestionnaireData
    {
        [Key]
        public int QuestionaryID { get; set; }

        public string Title { get; set; }

        public bool IsActive { get; set; }

        public int RelationTypeID { get; set; }

        public string DisplayName { get; set; }

        public bool IsExternal { get; set; }
    }
}
