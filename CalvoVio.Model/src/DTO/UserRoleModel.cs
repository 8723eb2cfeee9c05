/*
 * Links one user to one role by ID, with audit fields and the role's name carried next to its ID.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class UserRoleModel
    {
        public int UserRoleID { get; set; }
        public int RoleID { get; set; }
        public int UserID { get; set; }

        public int CreatedUser { get; set; }
        public int UpdatedUser { get; set; }
        /// <summary>
        /// Non-nullable, so unset timestamps read as DateTime.MinValue.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }

        public string RoleName { get; set; }
    }

}
