/*
 * Same shape as DashboardPermission, except the first nullable link points at a document instead
 * of a dashboard configuration.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class DocumentPermission:BaseModel<int?>
    {
        [Key]
        public int DocumentPermissionID { get; set; }
        public int? SynergyPortalDocumentID { get; set; }
        public int? SecuritySettingID { get; set; }
        public int? UserID { get; set; }
        public int? GroupID { get; set; }
        public int? RoleID { get; set; }
    }
}
