/*
 * Links a status to a security key and setting and to an optional user, group or role, with audit
 * fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class StatusPermissionModel
    {
        public int StatusPermissionID { get; set; }
        /// <summary>
        /// Every link here is nullable, so the class enforces none of them.
        /// </summary>
        public int? StatusID { get; set; }
        public int? SecurityKeyID { get; set; }
        public int? UserID { get; set; }
        public int? SecuritySettingID { get; set; }
        public int? GroupID { get; set; }
        public int? RoleID { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
