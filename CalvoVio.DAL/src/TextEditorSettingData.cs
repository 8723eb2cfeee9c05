/*
 * Carries the TextEditorSetting fields plus a toolbar name, file name and file path. These are the
 * same three fields that ToolbarConfiguration holds.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class TextEditorSettingData : BaseModel<int?>
    {
        [Key]
        public int TextEditorSettingsID { get; set; }
        public int SecurityKeyID { get; set; }
        public int ToolbarConfigurationID { get; set; }
        public string ModuleName { get; set; }
        public bool IsActive { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string ToolbarName { get; set; }
    }
}
