using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for synergy portal relation setting records.
    /// </summary>
    public interface ISynergyPortalRelationSettingRepository
    {
        IList<SynergyPortalRelationSettingModel> GetAllSynergyPortalRelationSetting();
    }
}
