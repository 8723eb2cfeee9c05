/*
 * Holds one text value, fieldKey, and nothing else.
 */
namespace CalvoVio.Model.DTO
{
    public class ct
    {
        public string fieldKey { get; set; }
    }
}
