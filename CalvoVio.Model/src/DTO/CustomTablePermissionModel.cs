/*
 * Permission row for a custom table; every ID is nullable, so an unset one stays null instead of
 * 0.
 */
namespace CalvoVio.Model.DTO
{
    public class CustomTablePermissionModel
    {
        public int? CustomTableID { get; set; }
        public int? UserID { get; set; }
        public int? GroupID { get; set; }
        public int? RoleID { get; set; }
        public int? SecuritySettingID { get; set; }
    }
}
