/*
 * Names one toolbar and gives its file name and path; TextEditorSetting refers to it by
 * ToolbarConfigurationID.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class ToolbarConfiguration
    {
        [Key]
        public int ToolbarConfigurationID { get; set; }
        public string ToolbarName { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
    }
}
