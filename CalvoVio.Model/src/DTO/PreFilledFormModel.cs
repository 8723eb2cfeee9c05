/*
 * Carries everything needed to show a web form: a response code, title and intro, messages for
 * save, error, validation and code cases, the form's sections, fields and buttons, output XML,
 * styling colours, a logo path, and paging state.
 */
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class PreFilledFormModel
    {
        public string ResponseCode { get; set; }
        public int WebFormID { get; set; }
        public string Title { get; set; }
        public string Intro { get; set; }
        public string OutputXML { get; set; }
        public string SaveAndCloseMessage { get; set; }
        public string SaveMessage { get; set; }
        public string ErrorMessage { get; set; }
        public string ValidationMessage { get; set; }
        public string CodeNotUseMessage { get; set; }
        public string SavedStatusWrong { get; set; }
        /// <summary>
        /// None of the three lists has an initializer, so each stays null until assigned and must
        /// be checked before iterating.
        /// </summary>
        public List<WebFormSectionModel> WebFormSections { get; set; }
        public List<WebFormFieldModel> WebFormFields { get; set; }
        public List<WebformButtonModel> WebFormButtons { get; set; }
        public string FooterText { get; set; }
        public string WebFormLogoPath { get; set; }
        public string TitleBarColor { get; set; }
        public string TitleBarTextColor { get; set; }
        public string LayoutBackgroundColor { get; set; }
        public string FooterBackgroundColor { get; set; }
        public string FooterForColor { get; set; }
        /// <summary>
        /// IsOutputXML and InvalidCode are plain bools that default to false, while IsResponsive,
        /// IsSaveModulePrefilled and IsLogo are nullable.
        /// </summary>
        public bool IsOutputXML { get; set; }
        public bool InvalidCode { get; set; }
        /// <summary>
        /// PageSize and CurrentPageIndex default to 0, and the class sets no bounds on either.
        /// </summary>
        public int PageSize { get; set; }
        public int CurrentPageIndex { get; set; }
        public bool? IsResponsive { get; set; }
        public int? WebFormWidth { get; set; }
        public int? WebformButtonID { get; set; }
        public bool? IsSaveModulePrefilled { get; set; }
        public bool? IsLogo { get; set; }
    }
}
