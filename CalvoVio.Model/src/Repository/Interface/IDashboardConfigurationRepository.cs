/*
 * Declares two operations that each take a wizard query string and a dashboard configuration's
 * parameter list and return a string.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for dashboard configuration records.
    /// </summary>
    public interface IDashboardConfigurationRepository
    {
        string GetDashboardWizardQuery(string wizardQuery, IList<DashboardConfigurationParameterModel> assignParameterList);
        string GetDashboardWizardTableQuery(string wizardQuery, IList<DashboardConfigurationParameterModel> assignParameterList);
    }
}
