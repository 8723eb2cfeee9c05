/*
 * Keeps the UpdaterUsers table, a set of user IDs drawn from Users, and reads and changes which
 * users belong to it. The two list methods return active, non-deleted users sorted by DisplayName,
 * split by whether their UserID appears in UpdaterUsers. AddNewUpdaterUser copies name, credential
 * and email fields from each listed Users row into a new UpdaterUser. GetUpdaterUserByUserID and
 * DeleteUser look up a single member by UserID. Queries go through the inherited dataContext, and
 * writes go through the inherited AddNew, GetBy and Delete.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Gets dataContext, GetBy, AddNew and Delete from BaseRepository, typed to UpdaterUser and
    /// CalvoVioDBContext.
    /// </summary>
    public class UpdaterUserRepository : BaseRepository<UpdaterUser, CalvoVioDBContext>, IUpdaterUserRepository
    {
        /// <summary>
        /// Returns active, non-deleted users who have no UpdaterUsers row, ordered by DisplayName.
        /// </summary>
        public IList<UserModel> GetUserNotAssignUpdateUser()
        {
            List<UserModel> UserList;

            try
            {

                // This stays an unexecuted IQueryable, so the Contains call below becomes part of
                // the same database query instead of loading the ID list first.
                var UpdaterUsers = dataContext.UpdaterUsers.Select(users => users.UserID);

                // Example: active Users 1, 2 and 3 with UpdaterUsers holding 2 gives users 1 and
                // 3.
                var userCmd = dataContext.Users.Where(users => !UpdaterUsers.Contains(users.UserID) && users.isActive == true 
                                && users.IsDeleted == false)
                 .Select(users => new UserModel
                 {
                     UserID = users.UserID,
                     UserName = users.UserName,
                     HashedPassword = users.HashedPassword,
                     PasswordSaltKey = users.PasswordSaltKey,
                     CreatedAt = users.CreatedAt,
                     UpdatedAt = users.UpdatedAt,
                     EmailAddress = users.EmailAddress,
                     DisplayName = users.DisplayName,                       
                     PasswordResetRequired = users.PasswordResetRequired,
                     isActive = users.isActive,
                     PreferLanguage = users.PreferLanguage,
                     ActivationDate = users.ActivationDate,
                     ActivationCode = users.ActivationCode

                 });
                // ToList runs the query, and yields an empty list when no user matches.
                UserList = userCmd.OrderBy(fc => fc.DisplayName).ToList();


                return UserList;
            }
            catch (Exception ex)
            {
                // Any query failure is logged under the fixed user "System" and the method name,
                // then rethrown to the caller.
                ErrorLogHandling NewError = new ErrorLogHandling();

                NewError.SaveError("", "System", "UpdaterUserRepository/GetUserNotAssignUpdateUser",
                        ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Assign To Flex Chart");


                throw ex;
            }

        }

        /// <summary>
        /// Mirror of GetUserNotAssignUpdateUser: the same filters and projection, but keeps only
        /// users whose ID is in UpdaterUsers.
        /// </summary>
        public IList<UserModel> GetUserAssignUpdateUser()
        {
            List<UserModel> UserList;

            try
            {

                var UpdaterUsers = dataContext.UpdaterUsers.Select(users => users.UserID);

                var userCmd = dataContext.Users.Where(users => UpdaterUsers.Contains(users.UserID) && users.isActive == true
                                               && users.IsDeleted == false)
                 .Select(users => new UserModel
                 {
                     UserID = users.UserID,
                     UserName = users.UserName,
                     HashedPassword = users.HashedPassword,
                     PasswordSaltKey = users.PasswordSaltKey,
                     CreatedAt = users.CreatedAt,
                     UpdatedAt = users.UpdatedAt,
                     EmailAddress = users.EmailAddress,
                     DisplayName = users.DisplayName,
                     PasswordResetRequired = users.PasswordResetRequired,
                     isActive = users.isActive,
                     PreferLanguage = users.PreferLanguage,
                     ActivationDate = users.ActivationDate,
                     ActivationCode = users.ActivationCode
                 }
                 );
                UserList = userCmd.OrderBy(fc => fc.DisplayName).ToList();

                return UserList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling NewError = new ErrorLogHandling();

                NewError.SaveError("", "System", "UpdaterUserRepository/GetUserAssignUpdateUser",
                        ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Assign To Flex Chart");


                throw ex;
            }

        }
        /// <summary>
        /// Takes comma-separated user IDs, for example "4,7", which makes two lookups and two
        /// AddNew calls. Returns false only on an entity validation failure.
        /// </summary>
        public bool AddNewUpdaterUser(string userList) 
        {

            try 
            {
                String[] strlist = userList.Split(',');

                if (strlist != null)
                {
                    foreach (string singleuser in strlist)
                    {
                        // Convert.ToInt32 accepts surrounding spaces, so "4, 7" works. An empty
                        // entry, as in "4,,7", throws FormatException, which the last catch
                        // rethrows after earlier IDs have already been passed to AddNew.
                        var id = Convert.ToInt32(singleuser);
                         var userCmd = dataContext.Users.Where(users => users.UserID == id)
                        .Select(users => new UserModel
                        {

                            UserID = users.UserID,
                            UserName = users.UserName,
                            HashedPassword = users.HashedPassword,
                            PasswordSaltKey = users.PasswordSaltKey,
                            CreatedAt = users.CreatedAt,
                            UpdatedAt = users.UpdatedAt,
                            EmailAddress = users.EmailAddress,
                            DisplayName = users.DisplayName,
                            PasswordResetRequired = users.PasswordResetRequired,
                            isActive = users.isActive,
                            PreferLanguage = users.PreferLanguage,
                            ActivationDate = users.ActivationDate,
                            ActivationCode = users.ActivationCode
                        }
                        );

                        // Takes the first matching row after ordering by DisplayName.
                        var user = userCmd.OrderBy(fc => fc.DisplayName).FirstOrDefault();

                        UpdaterUser newUser = new UpdaterUser();
                        // A null UserName is stored as an empty string. The other copied fields
                        // are stored as they are.
                        newUser.UserName = user.UserName == null ? String.Empty : user.UserName;
                        newUser.HashedPassword = user.HashedPassword;
                        newUser.PasswordSaltKey = user.PasswordSaltKey;
                        newUser.EmailAddress = user.EmailAddress;
                        newUser.UserID = user.UserID;
                         
                        // Each ID produces its own AddNew call, one per loop pass.
                        AddNew(newUser);

                    }
                }
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {

                // Turns the validation errors into text, one line per failing property, for the
                // error log.
                var outputLines = string.Empty;
                foreach (var eve in dbEx.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling NewError = new ErrorLogHandling();

                NewError.SaveError("", "System", "UpdaterUserRepository/AddNewUpdaterUser",
                        dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);

                // Validation failures are logged and reported as false rather than thrown. Other
                // exceptions reach the next catch and propagate.
                return false;
                
            }
            catch (Exception ex)
            {
                throw ex;               
            }

        }

        /// <summary>
        /// Returns true when any UpdaterUsers row has this UserID. The projected fields are only
        /// used for the null check.
        /// </summary>
        public bool GetUpdaterUserByUserID(int UserID)
        {
            try
            {
                var userCmdquery = dataContext.UpdaterUsers.Where(users => users.UserID == UserID)
                .Select(users => new UserModel
                {

                    UserID = users.UserID,
                    UserName = users.UserName,
                    HashedPassword = users.HashedPassword,
                    PasswordSaltKey = users.PasswordSaltKey
                }
                );

                var user = userCmdquery.FirstOrDefault();

                if (user != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        public Boolean DeleteUser(int userId)
        {
            try
            {               
                // GetBy fetches the UpdaterUser row for this user, and Delete removes only that
                // row. The user's Users record is not changed here.
                UpdaterUser updaterUserRecord = GetBy(wf => wf.UserID == userId);

                if (updaterUserRecord != null)
                {
                    Delete(updaterUserRecord);

                    return true;
                }
                else
                {
                    // No membership row for this ID gives false instead of an exception.
                    return false;
                }

            }

            catch (Exception ex)
            {
                ErrorLogHandling NewError = new ErrorLogHandling();

                // The log entry is tagged "UserRepository/DeleteUser", which is the label to
                // search for when tracing failures from this method.
                NewError.SaveError("", "System", "UserRepository/DeleteUser",
                        ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete User");


                throw ex;
            }
        }
    }
}
