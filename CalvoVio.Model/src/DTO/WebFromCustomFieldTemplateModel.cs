/*
 * Names a custom field template for one web form; WebFormCustomFieldModel and WebFormFieldModel
 * refer to it through WebFormCustomFieldTemplateID.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WebFromCustomFieldTemplateModel
    {
        public int WebFormCustomFieldTemplateID { get; set; }
        public int WebFormID { get; set; }
        public string WebFormCustomFieldTemplateName { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdateUser { get; set; }
        public int? CreateUser { get; set; }
    }
}
