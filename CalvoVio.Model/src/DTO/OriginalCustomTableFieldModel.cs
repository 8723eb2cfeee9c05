/*
 * Describes one table column: its name, data type name, whether nulls are allowed and whether it
 * is a key.
 */
namespace CalvoVio.Model.DTO
{
    public class OriginalCustomTableFieldModel
    {
        public string Name { get; set; }
        public string DataType { get; set; }
        public bool AllowNulls { get; set; }
        public bool IsKey { get; set; }
    }
}
