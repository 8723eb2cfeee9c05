using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for dashboard configuration parameter records.
    /// </summary>
    public interface IDashboardConfigurationParameterRepository
    {
        IList<DashboardConfigurationParameterModel> GetParameterAssignToDashboardConfiguration(int dashboardConfigurationId);
    }
}
