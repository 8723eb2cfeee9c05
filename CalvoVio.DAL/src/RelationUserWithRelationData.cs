/*
 * Read shape of RelationUser widened with the relation's name, its type name and an active flag,
 * any of which may be null.
 */
namespace CalvoVio.DAL.Entity
{
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    using System;
    using System.ComponentModel.DataAnnotations;

    public class RelationUserWithRelationData
    {
        [Key]
        public int RelationUserID { get; set; }
        public Nullable<int> RelationID { get; set; }
        public Nullable<int> UserID { get; set; }
        public string RelationName { get; set; }
        public string RelationTypeName { get; set; }
        public Nullable<bool> IsActive { get; set; }
    }
}
