/*
 * Declares login history access: lookup by a session id string, plus add and update, which both
 * take the full model and return a bool.
 */
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IUserLoginHistoryRepository
    {
        UserLoginHistoryModel GetUserLogbySessionID(string SessionID);
        bool AddUserLoginHistory(UserLoginHistoryModel userLoginHistoryModel);
        bool UpdateUserLoginHistory(UserLoginHistoryModel userLoginHistoryModel);
    }
}
