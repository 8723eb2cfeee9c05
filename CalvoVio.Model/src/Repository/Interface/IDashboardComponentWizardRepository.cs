using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for dashboard component wizard records.
    /// </summary>
    public interface IDashboardComponentWizardRepository
    {
        IList<DashboardComponentWizardModel> GetAllActiveDashboardComponentWizardListByDashboardConfigurationID(int dashboardconfigurationId);
    }
}
