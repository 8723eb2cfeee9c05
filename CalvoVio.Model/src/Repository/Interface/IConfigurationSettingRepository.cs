/*
 * Contract for configuration settings: only listing, adding (returning an int), updating
 * (returning a bool) and fetching one by id are declared.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IConfigurationSettingRepository
    {
        IList<ConfigurationSettingModel> GetAllConfigurationSetting();
        int AddNewConfigurationSetting(ConfigurationSettingModel configurationSettingModel);
        bool UpdateConfigurationSetting(ConfigurationSettingModel configurationSettingModel);
        ConfigurationSettingModel GetConfigurationSettingByConfigurationSettingID(int configurationsettingId);
    }
}
