/*
 * Has no access modifier, so it is internal to its assembly; it orders a question within a
 * questionary.
 */
namespace CalvoVio.Model.DTO
{
    class QuestionaryMappingDataModel
    {
        public int QuestionaryID { get; set; }
        public int QuestionID { get; set; }
        public int DisplayOrder { get; set; }
    }
}
