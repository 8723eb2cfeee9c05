/*
 * Permission row that links a report to a user, a security setting, a group or a role by nullable
 * IDs, each next to a matching name string. Several IDs may be null in one row, and nothing here
 * checks which of them are set.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ReportPermissionModel
    {
        public int ReportPermissionID { get; set; }
        public Nullable<int> ReportID { get; set; }
        public string ReportName { get; set; }
        public Nullable<int> UserID { get; set; }
        public Nullable<int> SecuritySettingID { get; set; }
        public Nullable<int> GroupID { get; set; }
        public Nullable<int> RoleID { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public string GroupName { get; set; }
        public string RoleName { get; set; }
        public string DisplayName { get; set; }
        public string UserName { get; set; }
        public string SecuritySettingName { get; set; }
    }
}
