/*
 * Pairs a custom field type ID with two name fields, CustomFieldTypeName and
 * CustomFieldTypeNameNL.
 */
namespace CalvoVio.Model.DTO
{
    public class CustomFieldTypeModel
    {
        public int CustomFieldTypeID { get; set; }
        public string CustomFieldTypeName { get; set; }
        public string CustomFieldTypeNameNL { get; set; }
    }
}
