/*
 * Links a header template to a custom page and carries the template's alias and query text.
 */
namespace CalvoVio.Model.DTO
{
    public class HeaderTemplateToCustomPageModel
    {
        public int CustomPageID { get; set; }
        public int CustomPageHeaderID { get; set; }
        public int? CreatedUser { get; set; }
        public string HeaderTemplateAliase { get; set; }
        public string HeaderTemplateQuery { get; set; }
    }
}
