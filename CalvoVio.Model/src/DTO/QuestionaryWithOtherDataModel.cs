/*
 * Questionnaire summary combining title, active and external flags and relation type with a save
 * count and a display name.
 */
namespace CalvoVio.Model.DTO
{
    public class QuestionaryWithOtherDataModel
    {
        public int QuestionaryID { get; set; }
        public string Title { get; set; }
        public bool IsActive { get; set; }
        public int RelationTypeID { get; set; }
        public int SaveCount { get; set; }
        public string DisplayName { get; set; }
        public bool IsExternal { get; set; }
    }
}
