/*
 * Links a relation to a user by ID; both links are nullable, so a row may name only one side.
 */
namespace CalvoVio.DAL.Entity
{
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
    using System;
    using System.ComponentModel.DataAnnotations;

    public class RelationUser
    {
        [Key]
        public int RelationUserID { get; set; }
        public Nullable<int> RelationID { get; set; }
        public Nullable<int> UserID { get; set; }
    }
}
