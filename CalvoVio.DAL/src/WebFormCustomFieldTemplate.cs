/*
 * Names one custom-field template for a web form; WebFormCustomField rows may point to it.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class WebFormCustomFieldTemplate : BaseModel<int?>
    {
        [Key]
        public int WebFormCustomFieldTemplateID { get; set; }
        public int WebFormID { get; set; }
        public string WebFormCustomFieldTemplateName { get; set; }
    }
}
