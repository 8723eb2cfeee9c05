/*
 * Holds one name/value pair as two strings.
 */
namespace CalvoVio.Model.DTO
{
    public class NodeListModel
    {
        public string NodeName { get; set; }
        public string NodeValue { get; set; }
    }
}
