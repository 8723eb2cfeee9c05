using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for synergy portal setting records.
    /// </summary>
    public interface ISynergyPortalSettingRepository
    {
        IList<SynergyPortalSettingModel> GetAllSynergyPortalSetting();
    }
}
