/*
 * Holds one form definition: a required title, intro and footer text, and logo, colour, width and
 * layout values, with nullable flags for active, deleted, responsive and logo state. WebFormField
 * refers back to it through both a WebFormID value and a WebForm reference.
 */
using System.ComponentModel.DataAnnotations;
namespace CalvoVio.DAL.Entity
{
    public class WebForm : BaseModel<int?>
    {
        [Key]
        public int WebFormID { get; set; }

        /// <summary>
        /// Validation rejects a null, empty or whitespace-only title, and MaxLength caps it at 255
        /// characters.
        /// </summary>
        [Required]
        [MaxLength(255)]
        public string Title { get; set; }
        public string Intro { get; set; }
        /// <summary>
        /// Nullable, so a form can be active, inactive or unset; code that reads it has to decide
        /// how to treat null.
        /// </summary>
        public bool? Active { get; set; }
        public bool? UseDefaultStyling { get; set; }
        public string FooterText { get; set; }
        public string WebFormLogoPath { get; set; }
        public string TitleBarColor { get; set; }
        public string TitleBarTextColor { get; set; }
        public string LayoutBackgroundColor { get; set; }
        public string FooterBackgroundColor { get; set; }
        public string FooterForColor { get; set; }
        public bool? IsDeleted { get; set; }
        public bool? IsResponsive { get; set; }
        public int? WebFormWidth { get; set; }
        public string DefaultKeyField { get; set; }
        public int? WebFormTypeID { get; set; }
        public int? DefaultStatusID { get; set; }
        public bool? IsLogo { get; set; }
        public string SectionBarColor { get; set; }
        public string ButtonColor { get; set; }
    }
}
