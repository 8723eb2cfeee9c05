/*
 * Id and name of one question control kind.
 */
namespace CalvoVio.Model.DTO
{
    public class QuestionControlModel
    {
        public int QuestionControlsID { get; set; }
        public string QuestionControlsName { get; set; }

    }
}
