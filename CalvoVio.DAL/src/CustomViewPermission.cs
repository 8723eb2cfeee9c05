/*
 * Permission row for a custom view; every reference, the view id included, is a nullable int and
 * may be left empty.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class CustomViewPermission : BaseModel<int?>
    {
        [Key]
        public int CustomViewPermissionID { get; set; }

        public int? CustomViewID { get; set; }

        public  int? UserID { get; set; }

        public int? SecuritySettingID { get; set; }

        public int? GroupID { get; set; }

        public int? RoleID { get; set; }
    }
}
