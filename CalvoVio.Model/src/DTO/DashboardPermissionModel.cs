/*
 * Permission row for a dashboard; the target and holder IDs are nullable, while
 * DashboardPermissionID is a plain int that defaults to 0.
 */
namespace CalvoVio.Model.DTO
{
    public class DashboardPermissionModel
    {
        public int? DashboardConfigurationID { get; set; }
        public int? UserID { get; set; }
        public int? GroupID { get; set; }
        public int? RoleID { get; set; }
        public int? SecuritySettingID { get; set; }
        public int? CreatedUser { get; set; }
        public int DashboardPermissionID { get; set; }
    }
}
