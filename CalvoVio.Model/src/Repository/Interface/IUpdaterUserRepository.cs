/*
 * Declares updater user access: lists of users with and without that assignment, add by a string
 * id, and delete and check by an int id.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IUpdaterUserRepository
    {
        IList<UserModel> GetUserNotAssignUpdateUser();
        IList<UserModel> GetUserAssignUpdateUser();
        bool AddNewUpdaterUser(string userID);
        bool DeleteUser(int userId);
        bool GetUpdaterUserByUserID(int UserID);
    }
}
