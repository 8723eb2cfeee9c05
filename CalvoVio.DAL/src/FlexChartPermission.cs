/*
 * Same nullable user, group, role and security setting links as DashboardPermission, but tied to a
 * flex chart.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class FlexChartPermission:BaseModel<int?>
    {
        [Key]
        public int FlexChartPermissionID { get; set; }
        public int? FlexChartID { get; set; }
        public int? UserID { get; set; }
        public int? SecuritySettingID { get; set; }
        public int? GroupID { get; set; }
        public int? RoleID { get; set; }
    }
}
