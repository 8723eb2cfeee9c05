/*
 * Marks, per user ID and module ID, whether that setting is the user's default.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class UserSetting : BaseModel<int?>
    {
        [Key]
        public int UserSettingID { get; set; }
        public int ModuleID { get; set; }
        public int UserID { get; set; }
        public bool IsDefault { get; set; }
    }
}
