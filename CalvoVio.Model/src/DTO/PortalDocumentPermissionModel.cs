/*
 * Links a portal document to a security setting and to an optional user, group or role, with
 * display names for each and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class PortalDocumentPermissionModel
    {
        public int PortalDocumentPermissionID { get; set; }
        public int? PortalDocumentID { get; set; }
        public int? SecuritySettingID { get; set; }
        public int? UserID { get; set; }
        public int? GroupID { get; set; }
        public int? RoleID { get; set; }
        public string GroupName { get; set; }
        public string RoleName { get; set; }
        /// <summary>
        /// These are three nullable flags, one each for group, user and role, and the class
        /// requires none of them to be set.
        /// </summary>
        public bool? IsDimensionsGroup { get; set; }
        public bool? IsDimensionUser { get; set; }
        public bool? IsDimensionsRole { get; set; }
        public string DisplayName { get; set; }
        public string SecuritySettingName { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
