/*
 * Holds the portal layout settings: background, header, welcome and rescheduling texts, a logo
 * path, a folder UNC path, a custom page ID, and document defaults for active state and validity.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class PortalLayoutConfigurationModel
    {
        public int PortalLayoutConfigurationsID { get; set; }
        public string Background { get; set; }
        public string HeaderText { get; set; }
        public string PortalWelComeText { get; set; }
        public string ReschedulingText { get; set; }
        public string LogoPath { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public string FolderUNCPath { get; set; }
        public int? CustomPageID { get; set; }
        public bool? DocumentIsActive { get; set; }
        /// <summary>
        /// DocumentValidTill is an int, not a date, and the class gives no unit for it.
        /// </summary>
        public int? DocumentValidTill { get; set; }
    }
}
