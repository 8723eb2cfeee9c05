using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for portal layout configuration records.
    /// </summary>
    public interface IPortalLayoutConfigurationRepository
    {
        IList<PortalLayoutConfigurationModel> GetAllPortalLayoutConfiguration();
    }
}
