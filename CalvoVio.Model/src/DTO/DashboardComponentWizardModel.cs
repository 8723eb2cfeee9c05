/*
 * One component of a dashboard configuration, tied to it by DashboardConfigurationID, with its
 * title, query, size, type, colour scheme and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class DashboardComponentWizardModel
    {
        public int DashboardComponentWizardID { get; set; }
        public int DashboardConfigurationID { get; set; }
        public int? WizardTypeID { get; set; }
        public bool IsActive { get; set; }
        public string WizardTitle { get; set; }
        /// <summary>
        /// WizardQuery and strReplaceWizardQuery are separate strings, and nothing in this class
        /// derives one from the other.
        /// </summary>
        public string WizardQuery { get; set; }
        public string WizardSize { get; set; }
        public bool IsDeleted { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? CustomPageID { get; set; }
        public int? DashBoardComponentTypeID { get; set; }
        public int? ColorScheme { get; set; }
        public string WizardTypeName { get; set; }
        /// <summary>
        /// The X and Y sizes are text, as WizardSize is, not numbers.
        /// </summary>
        public string DashboardComponentWizardXSize { get; set; }
        public string DashboardComponentWizardYSize { get; set; }
        public string strReplaceWizardQuery { get; set; }
    }
}
