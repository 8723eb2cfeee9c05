/*
 * Describes one column of a custom table: its name and data type, and whether it allows nulls or
 * is visible, filterable, editable, sortable or a key. It also holds optional display order and
 * width.
 */
namespace CalvoVio.Model.DTO
{
    public class CustomTableFieldModel
    {
        public int CustomTableFieldID { get; set; }
        public int CustomTableID { get; set; }
        public string CustomTableName { get; set; }
        public string Name { get; set; }
        public string DataType { get; set; }
        public bool AllowNulls { get; set; }
        public bool IsVisible { get; set; }
        public bool IsFilterable { get; set; }
        public bool IsEditable { get; set; }
        public bool IsSortable { get; set; }
        public bool IsKey { get; set; }
        /// <summary>
        /// Unlike the plain bool flags above, IsRequired is nullable, so null is a third state
        /// beside true and false.
        /// </summary>
        public bool? IsRequired { get; set; }
        public string SearchFilterable { get; set; }
        public int? DisplayOrder { get; set; }
        public int? Width { get; set; }
    }
}
