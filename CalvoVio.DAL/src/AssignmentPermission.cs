/*
 * Permission row for an assignment; every reference, the assignment id included, is a nullable
 * int, so a row may leave any of them empty.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class AssignmentPermission : BaseModel<int?>
    {
        [Key]
        public int AssignmentPermissionID { get; set; }

        public int? AssignmentID { get; set; }

        public int? SecuritySettingID { get; set; }

        public int? UserID { get; set; }

        public int? GroupID { get; set; }

        public int? RoleID { get; set; }
    }
}
