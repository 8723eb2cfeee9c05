/*
 * Defines one custom field on a web form. It holds a label, description, required and multiple
 * flags, a type, a validation pattern and callback, an XPath, a delta and options. A nullable
 * template ID is optional.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class WebFormCustomField : BaseModel<int?>
    {
        [Key]
        public int WebFormCustomFieldID { get; set; }
        public Nullable<int> WebFormCustomFieldTemplateID { get; set; }
        public int WebFormID { get; set; }
        public string Label { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Required and Multiple are plain bools, so they are false when unset.
        /// </summary>
        public bool Required { get; set; }
        public Nullable<int> Type { get; set; }
        public string Regexp { get; set; }
        public string ValidationCallback { get; set; }
        public string Xpath { get; set; }
        public bool Multiple { get; set; }
        public Nullable<int> Delta { get; set; }
        public string Options { get; set; }
    }
}
