/*
 * Contract to add a custom view setting (returning an int) or update one.
 */
using CalvoVio.Model.DTO;
namespace CalvoVio.Model.Repository.Interface
{
    public interface ICustomViewSettingRepository
    {
        int AddNewCustomViewSetting(CustomViewSettingModel customviewsettingModel);
        bool UpdateCustomViewSetting(CustomViewSettingModel customviewsettingModel);

    }
}
