/*
 * Carries the TextEditorSetting fields plus the toolbar name and the security key name, so both
 * IDs come with readable names.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class TextEditorSettingWithOtherData : BaseModel<int?>
    {
        [Key]
        public int TextEditorSettingsID { get; set; }
        public int SecurityKeyID { get; set; }
        public int ToolbarConfigurationID { get; set; }
        public string ToolbarName { get; set; }
        public string ModuleName { get; set; }
        public bool IsActive { get; set; }
        public string SecurityKeyName { get; set; }
    }
}
