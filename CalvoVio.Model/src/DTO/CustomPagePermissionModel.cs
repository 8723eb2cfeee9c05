/*
 * One permission row granting a custom page to a user, group or role under a security setting;
 * every ID except the key is nullable.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class CustomPagePermissionModel
    {
        public int CustomPagePermissionID { get; set; }
        public Nullable<int> CustomPageID { get; set; }
        public Nullable<int> UserID { get; set; }
        public Nullable<int> SecuritySettingID { get; set; }
        public Nullable<int> GroupID { get; set; }
        public Nullable<int> RoleID { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }

        /// <summary>
        /// These name fields are carried with the nullable IDs above, so a permission can be shown
        /// without another lookup.
        /// </summary>
        public string GroupName { get; set; }
        public string RoleName { get; set; }
        public string DisplayName { get; set; }
        public string UserName { get; set; }
        public string SecuritySettingName { get; set; }

    }
}
