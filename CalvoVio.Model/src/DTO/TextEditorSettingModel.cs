/*
 * Links a security key to a toolbar configuration for a module, carrying the names of both
 * alongside the IDs, an active flag, audit fields and a file name and path.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class TextEditorSettingModel
    {
        public int TextEditorSettingsID { get; set; }
        public int SecurityKeyID { get; set; }
        public string SecurityKeyName { get; set; }
        public int ToolbarConfigurationID { get; set; }
        public string ToolbarName { get; set; }
        public string ModuleName { get; set; }
        public bool IsActive { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
    }
}
