/*
 * Permission row for a custom page; every reference, the page id included, is a nullable int and
 * may be left empty.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class CustomPagePermission : BaseModel<int?>
    {
        [Key]
        public int CustomPagePermissionID { get; set; }

        public int? CustomPageID { get; set; }

        public  int? UserID { get; set; }

        public int? SecuritySettingID { get; set; }

        public int? GroupID { get; set; }

        public int? RoleID { get; set; }
    }
}
