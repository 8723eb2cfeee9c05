/*
 * Question data type, tied to a control kind through QuestionControlsID.
 */
namespace CalvoVio.Model.DTO
{
    public class QuestionDataTypeModel
    {
        public int QuestionDataTypeID { get; set; }
        public string QuestionDataTypeName { get; set; }
        public int QuestionControlsID { get; set; }
    }
}
