/*
 * Minimal relation record: a RelationID key and a RelationName.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetRelationData
    {
        [Key]
        public int RelationID { get; set; }
        public string RelationName { get; set; }
    }
}
