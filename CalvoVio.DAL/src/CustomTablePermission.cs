/*
 * Permission row for a custom table; every reference, the table id included, is a nullable int and
 * may be left empty.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class CustomTablePermission : BaseModel<int?>
    {
        [Key]
        public int CustomTablePermissionID { get; set; }

        public int? CustomTableID { get; set; }

        public  int? UserID { get; set; }

        public int? SecuritySettingID { get; set; }

        public int? GroupID { get; set; }

        public int? RoleID { get; set; }
    }
}
