/*
 * Describes one field type by id, name and free-text description.
 */
namespace CalvoVio.Model.DTO
{
    public class FieldTypeModel
    {
        public int FieldTypeID { get; set; }
        public string FieldTypeName { get; set; }
        public string Description { get; set; }
    }
}
