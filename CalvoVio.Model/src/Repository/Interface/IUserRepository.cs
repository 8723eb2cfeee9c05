/*
 * Declares the user store contract: lookups by name, email, id and activation code; add, update,
 * delete and password change; existence and relation checks; a web service login; chat and profile
 * image lists; and a second add and update pair.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IUserRepository
    {
        UserModel GetUserByUserName(string userName); 
        UserModel GetUserByEmailAddress(string emailAddress);
        UserModel GetUserByUserID(int userID);
        bool UpdateUser(UserModel userModel);
        bool ChangePassword(UserModel userModel);
        IList<UserModel> GetAllUser();
        int AddNewUser(UserModel userModel);
        bool DeleteUser(int userId);
        bool IsUserExists(int userID,string emailAddress);
        void UpdateUserForLastLogin(UserModel userModel);
        bool IsUserRelationExists(int userId);
        /// <summary>
        /// Takes the id as a string, unlike the int user ids used elsewhere here.
        /// </summary>
        bool CheckUserConnected(string id);
        ResponseLoginModel GetWebServiceUserLogin(RequestLoginModel requestloginModel);

        IList<UserInfo> GetAllUserChat();
        int AddNewSynergyUser(UserModel userModel);

        void UpdateSynergyUser(UserModel userModel);
        void UpdateActivationUser(UserModel userModel);

        UserModel GetUserByActivationCode(string activationCode);

        /// <summary>
        /// Has the same signature as GetUserByUserID.
        /// </summary>
        UserModel GetUserByID(int userID);
        IList<UserModel> GetAllSetCacheProfileImage();

        IList<UserModel> GetAllDimensionUser(int UserId);
    }
}
