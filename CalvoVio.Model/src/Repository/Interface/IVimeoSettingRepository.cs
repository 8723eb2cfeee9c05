/*
 * Declares a parameterless read of the single Vimeo settings model and its update.
 */
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IVimeoSettingRepository
    {
        VimeoSettingModel GetVimeoSetting();
        bool UpdateVimeoSetting(VimeoSettingModel vimeoSettingModel);
    }
}
