/*
 * Describes one input on a form: its label, a type number, validation limits and display options.
 * It is tied to its parent form by the WebFormID value and by the WebForms reference.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace CalvoVio.DAL.Entity
{
    public class WebFormField : BaseModel<int?>
    {
        [Key]
        public int WebFormFieldID { get; set; }

        /// <summary>
        /// An int can never be null, so [Required] still accepts 0 here; the same holds for Type
        /// below.
        /// </summary>
        [Required]
        public int WebFormID { get; set; }

        [Required]
        [MaxLength(255)]
        public string Label { get; set; }

        public string Description { get; set; }
        public bool Required { get; set; }

        [Required]
        public int Type { get; set; }

        /// <summary>
        /// Capped at 255 characters, while XpathMouseOver carries no length limit.
        /// </summary>
        [MaxLength(255)]
        public string Xpath { get; set; }
        public bool Multiple { get; set; }
        public int Delta { get; set; }
        public string Options { get; set; }

        public WebForm WebForms { get; set; }
        public string FileFormats { get; set; }
        public int? NoOfDocument { get; set; }

        public string RootNodeRow { get; set; }
        public int? MaximumRow { get; set; }
        public bool? IsCanGrow { get; set; }
        public int? WebFormCustomFieldTemplateID { get; set; }
        public string XpathMouseOver { get; set; }
        public int? PageSize { get; set; }
        public bool? EnableFiltering { get; set; }
        public bool? EnableSorting { get; set; }
        /// <summary>
        /// Both bounds are nullable, and nothing in this class checks that the minimum does not
        /// exceed the maximum.
        /// </summary>
        public int? MinSelectableValue { get; set; }
        public int? MaxSelectableValue { get; set; }
        public bool? IsHidden { get; set; }
        public bool? IsShowImagePreview { get; set; }
    }
}
