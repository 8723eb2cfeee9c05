/*
 * Describes a web form's header data: title, intro, active and deleted flags, and visual settings
 * such as logo, title-bar and footer colours, width and responsiveness, plus its form type and
 * default status.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WebFormModel
    {
        public int WebFormID { get; set; }
        public string Title { get; set; }
        public string Intro { get; set; }
        public bool Active { get; set; }
        public bool UseDefaultStyling { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdateUser { get; set; }
        public int? CreateUser { get; set; }
        public string FooterText { get; set; }
        public string WebFormLogoPath { get; set; }
        /// <summary>
        /// Colours are plain strings, and no format is checked here.
        /// </summary>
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
    }
}
