/*
 * One permission row granting access to an assignment under a security setting, aimed at a user, a
 * group or a role, with audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class AssignmentPermissionModel
    {
        public int AssignmentPermissionID { get; set; }
        /// <summary>
        /// Every field except the key is Nullable&lt;int&gt;, so an unset target reads as null
        /// rather than 0.
        /// </summary>
        public Nullable<int> AssignmentID { get; set; }
        public Nullable<int> SecuritySettingID { get; set; }
        public Nullable<int> UserID { get; set; }
        public Nullable<int> GroupID { get; set; }
        public Nullable<int> RoleID { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
    }
}
