using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for lead setting records.
    /// </summary>
    public interface ILeadSettingRepository
    {
        IList<LeadSettingModel> GetAllLeadConfigurationSetting();
    }
}
