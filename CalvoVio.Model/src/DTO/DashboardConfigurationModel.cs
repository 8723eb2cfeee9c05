/*
 * A dashboard with its title, header and legend colours, active and deleted flags, audit fields
 * and the components that belong to it.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class DashboardConfigurationModel
    {
        public int DashboardConfigurationID { get; set; }
        public string Title { get; set; }
        public bool IsActive { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public bool IsDeleted { get; set; }
        public string HeaderBackGroundColor { get; set; }
        public string HeaderTextColor { get; set; }
        public string LegendTextColor { get; set; }
        /// <summary>
        /// This list starts null, and DataTableExtensions.ToList leaves it unset, because a text
        /// cell can neither be assigned to this list type nor converted into it.
        /// </summary>
        public IList<DashboardComponentWizardModel> DashboardComponentWizardList { get; set; }
    }
}
