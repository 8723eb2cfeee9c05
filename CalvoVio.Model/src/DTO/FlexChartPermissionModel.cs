/*
 * Holds one permission entry for a flex chart, with nullable ids for user, group, role and
 * security setting along with their matching display names.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class FlexChartPermissionModel
    {
        public int FlexChartPermissionID { get; set; }
        public int? FlexChartID { get; set; }
        /// <summary>
        /// FlexChartID, UserID, GroupID and RoleID are each nullable and independent, so a record
        /// may carry any combination of them.
        /// </summary>
        public int? UserID { get; set; }
        public int? SecuritySettingID { get; set; }
        public int? GroupID { get; set; }
        public int? RoleID { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string GroupName { get; set; }
        public string RoleName { get; set; }
        public string DisplayName { get; set; }
        public string UserName { get; set; }
        public string SecuritySettingName { get; set; }

    }
}
