/*
 * Pairs a relation's integer id with its name, with no logic.
 */
namespace CalvoVio.Model.DTO
{
    public class ExternalRelationModel
    {
        public int RelationID { get; set; }
        public string RelationName { get; set; }
    }
}
