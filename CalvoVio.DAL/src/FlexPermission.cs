/*
 * Same nullable user, group, role and security setting links as FlexChartPermission, but tied to a
 * flex by FlexID.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class FlexPermission:BaseModel<int?>
    {
        [Key]
        public int FlexPermissionID { get; set; }
        public int? FlexID { get; set; }
        public int? UserID { get; set; }
        public int? SecuritySettingID { get; set; }
        public int? GroupID { get; set; }
        public int? RoleID { get; set; }
    }
}
