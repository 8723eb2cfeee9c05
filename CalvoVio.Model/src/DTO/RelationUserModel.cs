/*
 * Links a relation and a user by nullable IDs, with name strings and an active flag; no member is
 * validated or computed here.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class RelationUserModel
    {
        public int RelationUserID { get; set; }
        public Nullable<int> RelationID { get; set; }
        public Nullable<int> UserID { get; set; }
        public string DisplayName { get; set; }
        public string RelationName { get; set; }
        public string RelationTypeName { get; set; }
        public Nullable<bool> IsActive { get; set; }
    }
}
