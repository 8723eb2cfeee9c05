/*
 * Pairs a web form with one message, identified by a numeric type ID and its type name.
 */
namespace CalvoVio.Model.DTO
{
    public class WebFormMessageTypeModel
    {
        public int WebFormID { get; set; }
        public int MessageTypeID { get; set; }
        public string MessageType { get; set; }
        public string Message { get; set; }
    }
}
