/*
 * Pairs a relation type's integer ID with its name; it holds no logic.
 */
namespace CalvoVio.Model.DTO
{
    public class RelationTypeModel
    {
        public int RelationTypeID { get; set; }
        public string RelationTypeName { get; set; }
    }
}
