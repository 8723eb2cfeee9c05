/*
 * Entity with an integer key and nullable links to a dashboard configuration, security setting,
 * user, group and role.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class DashboardPermission:BaseModel<int?>
    {
        [Key]
        public int DashboardPermissionID { get; set; }
        public int? DashboardConfigurationID { get; set; }
        public int? SecuritySettingID { get; set; }
        public int? UserID { get; set; }
        public int? GroupID { get; set; }
        public int? RoleID { get; set; }
    }
}
