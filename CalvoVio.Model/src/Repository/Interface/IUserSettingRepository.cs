/*
 * Declares per-user settings access: add returning an int, update returning a bool, and lookup by
 * int user id.
 */
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IUserSettingRepository
    {
        int AddNewUserSetting(UserSettingModel usersettingModel);
        bool UpdateUserSetting(UserSettingModel usersettingModel);
        UserSettingModel GetUserSettingByUserID(int userId);
    }
}
