/*
 * Names one toolbar configuration and the file name and path behind it.
 */
namespace CalvoVio.Model.DTO
{
    public class ToolbarConfigurationModel
    {
        public int ToolbarConfigurationID { get; set; }
        public string ToolbarName { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
    }
}
