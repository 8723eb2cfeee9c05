/*
 * Declares one read: the full list of toolbar configurations, with no filter parameters.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IToolbarConfigurationRepository
    {
        IList<ToolbarConfigurationModel> GetAllToolbarConfigurations();
    }
}
