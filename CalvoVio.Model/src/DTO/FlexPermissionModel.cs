/*
 * Links a flex record to a grantee, which can be a user, a security setting, a group or a role;
 * the string fields carry display names beside those IDs.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class FlexPermissionModel
    {
        /// <summary>
        /// The only non-nullable ID here, so it reads as 0 when unset; every link column below is
        /// nullable and may be left null.
        /// </summary>
        public int FlexPermissionID { get; set; }
        public Nullable<int> FlexID { get; set; }
        public Nullable<int> UserID { get; set; }
        public Nullable<int> SecuritySettingID { get; set; }
        public Nullable<int> GroupID { get; set; }
        public Nullable<int> RoleID { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public string GroupName { get; set; }
        public string RoleName { get; set; }
        public string DisplayName { get; set; }
        public string UserName { get; set; }
        public string SecuritySettingName { get; set; }
       

    }
}
