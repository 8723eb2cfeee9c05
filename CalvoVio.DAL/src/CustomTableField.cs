/*
 * Describes one column of a custom table: its name, its data type as text, and flags for nulls,
 * visibility, filtering, editing, sorting and key use.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class CustomTableField
    {
        [Key]
        public int CustomTableFieldID { get; set; }

        public int CustomTableID { get; set; }

        public string Name { get; set; }

        public string DataType { get; set; }

        public bool AllowNulls { get; set; }

        public bool IsVisible { get; set; }

        public bool IsFilterable { get; set; }

        public bool IsEditable { get; set; }

        public bool IsSortable { get; set; }

        public bool IsKey { get; set; }

        /// <summary>
        /// The last three are nullable; a null IsRequired is distinct from false.
        /// </summary>
        public bool? IsRequired { get; set; }

        public int? DisplayOrder { get; set; }

        public int? Width { get; set; }
    }
}
