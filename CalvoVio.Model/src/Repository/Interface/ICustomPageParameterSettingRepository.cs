/*
 * Contract for custom page parameter settings: list those for a header and row id pair, add one
 * (returning an int), and delete one by parameter id.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface ICustomPageParameterSettingRepository
    {
        IList<CustomPageParameterSettingModel> GetAllCustomPageParameterSetting(int CustomPageHeaderID, int CustomPageRowID);
        int AddNewCustomPageParameterSetting(CustomPageParameterSettingModel customPageParameterSettingModel);
        bool DeleteCustomPageParameterSetting(int ParameterID);
    }
}
