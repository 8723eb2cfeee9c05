/*
 * Join entity linking a relation to a relation type; nothing here stops one relation from having
 * several rows, one per type.
 */
namespace CalvoVio.DAL.Entity
{
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    using System.ComponentModel.DataAnnotations;

    public class RelationTypeMapping
    {
        [Key]
        public int RelationTypeMappingID { get; set; }
        public int RelationID { get; set; }
        public int RelationTypeID { get; set; }
    }
}
