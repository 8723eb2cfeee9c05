/*
 * Links one help text to a user, security setting, group or role; every link column is nullable,
 * so a row may set only some of them.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class HelpTextPermission : BaseModel<Nullable<int>>
    {
        [Key]
        public int HelpTextPermissionID { get; set; }
        public Nullable<int> HelpTextID { get; set; }
        public Nullable<int> UserID { get; set; }
        public Nullable<int> SecuritySettingID { get; set; }
        public Nullable<int> GroupID { get; set; }
        public Nullable<int> RoleID { get; set; }
    }
}
