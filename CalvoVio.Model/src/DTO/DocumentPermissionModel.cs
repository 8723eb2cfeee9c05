/*
 * Permission row for a portal document; every ID is nullable, so an unset one stays null.
 */
namespace CalvoVio.Model.DTO
{
    public class DocumentPermissionModel
    {
        public int? SynergyPortalDocumentID { get; set; }
        public int? UserID { get; set; }
        public int? GroupID { get; set; }
        public int? RoleID { get; set; }
        public int? SecuritySettingID { get; set; }
    }
}
