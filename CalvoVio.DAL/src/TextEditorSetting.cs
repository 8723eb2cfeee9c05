/*
 * Assigns a toolbar configuration ID to a security key ID for a named module, with an active flag.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class TextEditorSetting : BaseModel<int?>
    {
        [Key]
        public int TextEditorSettingsID { get; set; }
        public int SecurityKeyID { get; set; }
        public int ToolbarConfigurationID { get; set; }
        public string ModuleName { get; set; }
        public bool IsActive { get; set; }
    }
}
