/*
 * Links a user to a group; the audit fields here are non-nullable, so unset dates read as
 * DateTime.MinValue and unset users as 0.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class UserGroupModel
    {
        public int UserGroupID { get; set; }
        public int GroupID { get; set; }
        public Nullable<int> UserID { get; set; }
        public int CreatedUser { get; set; }
        public int UpdatedUser { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
