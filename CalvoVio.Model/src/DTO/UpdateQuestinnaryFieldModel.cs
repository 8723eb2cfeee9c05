/*
 * Carries one question's order within a questionary and its mapping ID.
 */
namespace CalvoVio.Model.DTO
{
    public class UpdateQuestinnaryFieldModel
    {
        public int QuestionID { get; set; }
        public int OrderId { get; set; }
        public int QuestionaryID { get; set; }
        public int QuestionaryMappingID { get; set; }
    }
}
