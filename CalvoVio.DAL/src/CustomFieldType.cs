/*
 * Lookup entity naming a custom field type, with a second name column, CustomFieldTypeNameNL.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class CustomFieldType
    {
        [Key]
        public int CustomFieldTypeID { get; set; }
        public string CustomFieldTypeName { get; set; }
        public string CustomFieldTypeNameNL { get; set; }
    }
}
