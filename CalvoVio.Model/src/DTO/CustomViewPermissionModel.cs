/*
 * Permission row for a custom view; every ID is nullable, so an unset one stays null instead of 0.
 */
namespace CalvoVio.Model.DTO
{
    public class CustomViewPermissionModel
    {
        public int? CustomViewID { get; set; }
        public int? UserID { get; set; }
        public int? GroupID { get; set; }
        public int? RoleID { get; set; }
        public int? SecuritySettingID { get; set; }
    }
}
