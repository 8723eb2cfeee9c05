/*
 * Holds an id and a value, both as strings, with no behaviour of its own.
 */
namespace CalvoVio.Model.DTO
{
    public class ExternalEntityModel
    {
        public string Id { get; set; }
        public string Value { get; set; }
    }
}
