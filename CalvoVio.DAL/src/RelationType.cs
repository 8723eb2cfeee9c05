/*
 * Lookup entity that pairs a RelationTypeID key with its name.
 */
namespace CalvoVio.DAL.Entity
{
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    using System.ComponentModel.DataAnnotations;

    public class RelationType
    {
        [Key]
        public int RelationTypeID { get; set; }
        public string RelationTypeName { get; set; }
    }
}
