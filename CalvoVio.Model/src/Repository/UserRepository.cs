/*
 * Reads and writes user rows in the CalvoVio data context, mapping between the User entity and
 * UserModel or UserInfo objects, and checks web-service logins. Most lookups project entities into
 * models inside LINQ to Entities. GetAllUser and GetAllDimensionUser instead run stored procedures
 * as raw SQL, then filter, map and sort the rows in memory. Writes either load the tracked entity,
 * overwrite its fields and pass it to the base Update, or build a new entity for AddNew; paths
 * that set a password hash it with SiteHelper (SHA1) and a fresh salt from GenerateSalt(8).
 * GetWebServiceUserLogin chains GetUserByEmailAddress, a hash comparison, an active check and a
 * permission lookup, and stores the user's permissions in SessionHelper along the way.
 */
#region Named Directives

using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

#endregion Named Directives

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The dataContext field and the GetBy, GetifAny, Update and AddNew helpers come from
    /// BaseRepository over CalvoVioDBContext, so every method here works through that shared
    /// context. Most methods log any failure with ErrorLogHandling.SaveError and rethrow it.
    /// Several write methods log entity validation failures and carry on instead, returning false
    /// or 0 where they have a result, while other exceptions in them are rethrown without being
    /// logged.
    /// </summary>
    public class UserRepository : BaseRepository<User, CalvoVioDBContext>, IUserRepository
    {

        /// <summary>
        /// Get User By User Name
        /// </summary>
        public UserModel GetUserByUserName(string userName)
        {
            try
            {
                // Returns the first user whose UserName equals userName, or null when none does.
                // No ordering is given, so if several rows match, the database decides which one
                // comes first. Unlike the email lookup, this one does not skip rows marked
                // deleted.
                var userModels = dataContext.Users
                    .Where(user => user.UserName == userName)
                    .Select(user => new UserModel()
                    {
                        UserID = user.UserID,
                        UserName = user.UserName,
                        HashedPassword = user.HashedPassword,
                        PasswordSaltKey = user.PasswordSaltKey,
                        CreatedAt = user.CreatedAt,
                        UpdatedAt = user.UpdatedAt,
                        EmailAddress = user.EmailAddress,
                        DisplayName = user.DisplayName,
                        PasswordResetRequired = user.PasswordResetRequired,
                        isActive = user.isActive,
                        PreferLanguage = user.PreferLanguage,
                        ActivationDate = user.ActivationDate,
                        ActivationCode = user.ActivationCode,
                        UserProfilePath = user.UserProfilePath,
						IsDimensionUser = user.IsDimensionUser,
                        IsChatEnable = user.IsChatEnable,
                        ExternalReference = user.ExternalReference,
                        IsDeleted = user.IsDeleted
                    }).FirstOrDefault();
                // IsLockedOut and LastLockoutDate are not projected here, so the returned model
                // carries the UserModel defaults for those two fields rather than the stored
                // values.
                return userModels;
            }
            catch (Exception ex)
            {

                // SaveError gets an empty first argument, the source "System", the method path,
                // the stack trace, the message and a fixed description. The exception is then
                // rethrown, so callers still see the failure after it has been logged.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "UserRepository/GetUserByUserName",
                   ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get UserBy User Name");
                throw ex;
            }
        }

        /// <summary>
        /// Get User By User Email Address
        /// </summary>
        public UserModel GetUserByEmailAddress(string emailAddress)
        {
            try
            {
                // Rows whose IsDeleted is NULL do not satisfy IsDeleted == false in the generated
                // SQL. Only rows explicitly marked not deleted can be found, whereas GetAllUser
                // also keeps NULL rows.
                var userModels = dataContext.Users
                    .Where(user => user.EmailAddress == emailAddress && user.IsDeleted == false)
                    .Select(user => new UserModel()
                    {
                        UserID = user.UserID,
                        UserName = user.UserName,
                        HashedPassword = user.HashedPassword,
                        PasswordSaltKey = user.PasswordSaltKey,
                        CreatedAt = user.CreatedAt,
                        UpdatedAt = user.UpdatedAt,
                        EmailAddress = user.EmailAddress,
                        DisplayName = user.DisplayName,
                        PasswordResetRequired = user.PasswordResetRequired,
                        isActive = user.isActive,
                        PreferLanguage = user.PreferLanguage,
                        ActivationDate = user.ActivationDate,
                        ActivationCode = user.ActivationCode,
                        IsLockedOut = user.IsLockedOut,
                        LastLockoutDate = user.LastLockoutDate,
                        UserProfilePath=user.UserProfilePath,
						IsDimensionUser = user.IsDimensionUser,
                        IsChatEnable = user.IsChatEnable,
                        ExternalReference = user.ExternalReference,
                        IsDeleted = user.IsDeleted
                    }).FirstOrDefault();
                // GetWebServiceUserLogin depends on this result carrying HashedPassword and
                // PasswordSaltKey, because it rehashes the submitted password with that salt and
                // compares the two hashes.
                return userModels;
            }
            catch (Exception ex)
            {

                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "UserRepository/GetUserByEmailAddress",
                   ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User By Email Address");
                throw ex;
            }
        }

        /// <summary>
        /// Update User
        /// </summary>
        public bool UpdateUser(UserModel userModel)
        {
            try
            {

                // Loads the tracked entity by key. If no row has this UserID, user is null, the
                // first assignment throws NullReferenceException, and the general catch below
                // rethrows it without logging.
                User user = dataContext.Users.FirstOrDefault(u => u.UserID == userModel.UserID);
                user.UserID = userModel.UserID;
                user.UserName = userModel.UserName;
                // HashedPassword and PasswordSaltKey are copied as given, so the caller must pass
                // values that are already hashed and salted. UpdateSynergyUser differs: it treats
                // the model's HashedPassword as plain text and hashes it again.
                user.HashedPassword = userModel.HashedPassword;
                user.PasswordSaltKey = userModel.PasswordSaltKey;
                user.CreatedAt = userModel.CreatedAt;
                // UpdatedAt is always stamped with the server's local time, whatever value the
                // model carries. CreatedAt, by contrast, is taken from the model.
                user.UpdatedAt = DateTime.Now;
                user.EmailAddress = userModel.EmailAddress;
                user.DisplayName = userModel.DisplayName;
                user.PasswordResetRequired = userModel.PasswordResetRequired;
                user.isActive = userModel.isActive;
                user.PreferLanguage = userModel.PreferLanguage;
                user.ActivationDate = userModel.ActivationDate;
                user.ActivationCode = userModel.ActivationCode;
                user.IsLockedOut = userModel.IsLockedOut;
                user.LastLockoutDate = userModel.LastLockoutDate;
                user.UserProfilePath = userModel.UserProfilePath;
				user.IsDimensionUser = userModel.IsDimensionUser;
				user.ExternalReference=userModel.ExternalReference;
                // A null IsChatEnable on the model is stored as false, so this path never writes
                // NULL to that column.
                if (userModel.IsChatEnable != null)
                {
                    user.IsChatEnable = userModel.IsChatEnable;
                }
                else
                {
                    user.IsChatEnable = false;
                }
                // Every call clears the deleted flag. Updating a user that was marked deleted
                // therefore makes it match the IsDeleted == false filters again.
                user.IsDeleted = false;
                Update(user);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException exc)
            {
                // Builds a readable message from Entity Framework's validation results. It starts
                // with a header naming the entity type and state, then adds one "- Property" line
                // per failing property. For example, a User in state Modified with a bad
                // EmailAddress gives the header, a newline, then - Property: "EmailAddress" with
                // its error text.
                string errorMessage = string.Empty;
                foreach (var validationErrors in exc.EntityValidationErrors)
                {
                    errorMessage = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessage += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "UserRepository/UpdateUser",
                   exc.StackTrace.ToString(), exc.Message.ToString(), errorMessage);
                // Validation failures are logged and reported to the caller as false rather than
                // thrown.
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception, including a missing user, is rethrown here without being
                // written to the error log.
                throw ex;
            }
        }

        /// <summary>
        /// Get All User For Security Group
        /// </summary>
        public IList<UserModel> GetAllUser()
        {
            try
            {
                // SqlQuery sends the text GetAllUser as raw SQL, so the database runs that stored
                // procedure. Everything after it (the deleted filter, the mapping and the sort)
                // runs in memory over the returned entities, which is why the null check on
                // IsDeleted works as plain C#.
                List<UserModel> userModels = dataContext.Users.SqlQuery("GetAllUser")
                    .Where(user => user.IsDeleted == false || user.IsDeleted == null)
                    .Select(user => new UserModel()
                    {
                        UserID = user.UserID,
                        UserName = user.UserName,
                        HashedPassword = user.HashedPassword,
                        PasswordSaltKey = user.PasswordSaltKey,
                        CreatedAt = user.CreatedAt,
                        UpdatedAt = user.UpdatedAt,
                        EmailAddress = user.EmailAddress,
                        DisplayName = user.DisplayName,
                        PasswordResetRequired = user.PasswordResetRequired,
                        isActive = user.isActive,
                        ActivationDate = user.ActivationDate,
                        ActivationCode = user.ActivationCode,
                        UserProfilePath = user.UserProfilePath,
                        IsDimensionUser = user.IsDimensionUser == null ? false : user.IsDimensionUser,
                        IsChatEnable = user.IsChatEnable,
                        ExternalReference = user.ExternalReference,
                        IsDeleted = user.IsDeleted
                    }).OrderBy(u => u.DisplayName).ToList();
                // When the procedure returns no rows, or only deleted ones, the result is an empty
                // list rather than null.
                return userModels;
            }
            catch (Exception ex)
            {

                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "UserRepository/GetAllUser",
                   ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All User");
                throw ex;
            }
        }

        /// <summary>
        /// Add New User
        /// </summary>
        public int AddNewUser(UserModel userModel)
        {
            try
            {
                // A new salt is generated for each user and stored beside the hash, so the same
                // password gives different hashes for different users.
                string hashSalt =  SiteHelper.GenerateSalt(8);

                // On entry the model's HashedPassword field carries the plain password. It is
                // trimmed before hashing, so " secret " and "secret" produce the same hash. A null
                // value throws in Trim and is rethrown by the general catch.
                string hashPassword = SiteHelper.CreatePasswordHash(userModel.HashedPassword.Trim(), hashSalt, "SHA1");

                // CreatedAt, UpdatedAt and ActivationDate are all stamped with the current local
                // time. UserName falls back to an empty string when the model leaves it null.
                User user = new User
                {
                    UserName = userModel.UserName ?? string.Empty,
                    DisplayName = userModel.DisplayName,
                    HashedPassword = hashPassword,
                    PasswordSaltKey = hashSalt,
                    CreatedAt = DateTime.Now,
                    UpdatedAt = DateTime.Now,
                    EmailAddress = userModel.EmailAddress,
                    PreferLanguage = userModel.PreferLanguage,
                    PasswordResetRequired = userModel.PasswordResetRequired,                    
                    isActive = userModel.isActive,
                    ActivationDate = DateTime.Now,
                    ActivationCode = userModel.ActivationCode,
                    UserProfilePath = userModel.UserProfilePath,
                    IsDimensionUser = userModel.IsDimensionUser,
                    ExternalReference = userModel.ExternalReference
                };
                // As in UpdateUser, a null IsChatEnable is stored as false.
                if (userModel.IsChatEnable != null)
                {
                    user.IsChatEnable = userModel.IsChatEnable;
                }
                else
                {
                    user.IsChatEnable = false;
                }
                user.IsDeleted = false;
                // The returned id is read from user.UserID after AddNew. It holds a
                // database-generated key only if AddNew has saved the entity by then.
                AddNew(user);
                return user.UserID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException exc)
            {
                string errorMessage = string.Empty;
                foreach (var validationErrors in exc.EntityValidationErrors)
                {
                    errorMessage = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessage += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "UserRepository/AddNewUser",
                   exc.StackTrace.ToString(), exc.Message.ToString(), errorMessage);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // This line is reached only after a logged validation failure, so 0 tells the caller
            // that no user was added.
            return 0;
        }

        /// <summary>
        /// Delete User By UserID
        /// </summary>
        public bool DeleteUser(int userId)
        {
            try
            {
                // Uses the base GetBy to confirm that the user exists before running the stored
                // procedure. A missing user returns false without any further database call.
                var user = GetBy(wf => wf.UserID == userId);
                if (user != null)
                {
                    // The id is passed as parameter @p0, not joined into the SQL text.
                    // ExecuteSqlCommand returns the affected-row count that the command reports.
                    // The method returns true only when that count is above zero; -1, which is
                    // returned when no count is reported, gives false.
                    int userStatus = dataContext.Database.ExecuteSqlCommand("dbo.DeleteUserByUserID @p0", userId);
                    if (userStatus > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {

                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "UserRepository/DeleteUser",
                   ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete User");
                throw ex;
            }
        }

        /// <summary>
        /// Is User Exists or Not
        /// </summary>
        public bool IsUserExists(int userID, string emailAddress)
        {
            try
            {
                // True when another non-deleted user already has this email. The caller's own
                // UserID is excluded, so saving a user who keeps their email is not reported as a
                // clash. With userID 0, for example, every non-deleted user with that email
                // counts, provided none has id 0. Rows with NULL IsDeleted are not counted.
                var isExists = GetifAny(pi => pi.UserID != userID && pi.EmailAddress == emailAddress && pi.IsDeleted == false);
                return isExists;
            }
            catch (Exception ex)
            {

                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "UserRepository/IsUserExists",
                   ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is User Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Password Change
        /// </summary>
        public bool ChangePassword(UserModel userModel)
        {
            try
            {
                // A fresh salt is made for every change. The plain text comes from NewPassword,
                // not HashedPassword, and is trimmed before hashing, so surrounding spaces are
                // dropped from the new password.
                string hashSalt = SiteHelper.GenerateSalt(8);
                string hashPassword = SiteHelper.CreatePasswordHash(userModel.NewPassword.Trim(), hashSalt, "SHA1");
                // IsDeleted, IsLockedOut and IsChatEnable are read back from the database in three
                // separate queries, so the stored values are kept rather than whatever the model
                // holds. Each query yields its type's default when no row has this UserID.
                var isDeleted = dataContext.Users.Where(u => u.UserID == userModel.UserID).Select(u => u.IsDeleted).FirstOrDefault();
                var IsLockedOutFromDB = dataContext.Users.Where(u => u.UserID == userModel.UserID).Select(u => u.IsLockedOut).FirstOrDefault();
                var isChatEnable = dataContext.Users.Where(u => u.UserID == userModel.UserID).Select(u => u.IsChatEnable).FirstOrDefault();
                // A new User object with the same UserID is built instead of loading the tracked
                // entity. Its values come from the model, except the three flags read above and
                // the new hash, salt and UpdatedAt. Whatever the model holds for CreatedAt,
                // ActivationDate and similar fields is what goes to Update.
                User user = new User
                {
                    UserID = userModel.UserID,
                    UserName = userModel.UserName,
                    HashedPassword = hashPassword,
                    PasswordSaltKey = hashSalt,
                    CreatedAt = userModel.CreatedAt,
                    UpdatedAt = DateTime.Now,
                    EmailAddress = userModel.EmailAddress,
                    DisplayName = userModel.DisplayName,
                    PreferLanguage = userModel.PreferLanguage,
                    PasswordResetRequired = userModel.PasswordResetRequired,
                    isActive = userModel.isActive,
                    ActivationDate = userModel.ActivationDate,
                    ActivationCode = userModel.ActivationCode,
                    UserProfilePath = userModel.UserProfilePath,
                    IsDimensionUser=userModel.IsDimensionUser,
                    IsDeleted=isDeleted,
                    IsChatEnable = isChatEnable,
                    IsLockedOut= IsLockedOutFromDB
                };

                Update(user);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException exc)
            {
                string errorMessage = string.Empty;
                foreach (var validationErrors in exc.EntityValidationErrors)
                {
                    errorMessage = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessage += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "UserRepository/ChangePassword",
                   exc.StackTrace.ToString(), exc.Message.ToString(), errorMessage);
                // Validation failures are logged and reported as false. Other exceptions are
                // rethrown unlogged.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update User For Last Login Time
        /// </summary>
        public void UpdateUserForLastLogin(UserModel userModel)
        {
            try
            {
                // Only UserLastLoginTime changes on the loaded entity; all other stored fields
                // stay as they are. A missing user makes user null, and the resulting exception is
                // rethrown.
                User user = dataContext.Users.FirstOrDefault(u => u.UserID == userModel.UserID);
                user.UserID = userModel.UserID;
                user.UserLastLoginTime = userModel.UserLastLoginTime;
                Update(user);
            }

            catch (System.Data.Entity.Validation.DbEntityValidationException exc)
            {
                string errorMessage = string.Empty;
                foreach (var validationErrors in exc.EntityValidationErrors)
                {
                    errorMessage = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessage += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                // Validation failures here are logged and swallowed, because the method returns
                // nothing to report them with.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "UserRepository/UpdateUserForLastLogin",
                   exc.StackTrace.ToString(), exc.Message.ToString(), errorMessage);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Check User Exists In Relation Table
        /// </summary>
        public bool IsUserRelationExists(int userId)
        {
            try
            {
                // Loads every Relations row for the user and counts them in memory. The result is
                // true when at least one row references the user.
                var entities = dataContext.Relations.Where(u => u.UserID == userId).ToList();
                if (entities.Count() > 0)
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
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "UserRepository/IsUserRelationExists",
                   ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is User Relation Exists Or Not");
                throw ex;
            }
        }

        public bool CheckUserConnected(string id)
        {
            try
            {
                // Runs the stored procedure with id as @p0 and reads the first integer it returns.
                // If it returns no row, FirstOrDefault gives 0, and the method returns false.
                int count = dataContext.Database.SqlQuery<int>("dbo.UserConnectionCount @p0", id).FirstOrDefault();
                if (count > 0)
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
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "RelationRepository/CheckUserConnected",
                   ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Check User Connected//.");
                throw ex;
            }
        }

        /// <summary>
        /// Get Web Service User Login
        /// </summary>
        public ResponseLoginModel GetWebServiceUserLogin(RequestLoginModel requestloginModel)
        {
            // The response and the logger are created before the try so that the catch block can
            // fill in and log the same response object.
            ResponseLoginModel responseloginModel = new ResponseLoginModel();
            ErrorLogHandling errorLog= new ErrorLogHandling();
            try
            {
                // Both fields must contain text that is not just whitespace. Otherwise the last
                // else branch returns a message asking for both, before any database access.
                if (!string.IsNullOrWhiteSpace(requestloginModel.EmailAddress) && !string.IsNullOrWhiteSpace(requestloginModel.Password))
                {
                    // Only an address that passes CommonHelper's format check reaches the
                    // database. A malformed one gets the "valid email address" message.
                    bool validEmailAddress = CommonHelper.IsValidEmail(requestloginModel.EmailAddress);
                    if (validEmailAddress)
                    {
                        // The user is looked up through a separate UserRepository instance. That
                        // lookup skips users whose IsDeleted is true or NULL, so such accounts
                        // fail here as an unknown email.
                        IUserRepository userRepository = new UserRepository();
                        var userEmail = userRepository.GetUserByEmailAddress(requestloginModel.EmailAddress);

                        if (userEmail != null)
                        {                            
                           
                            // The submitted password is trimmed and hashed with the salt stored
                            // for this user. Login continues only when the result equals the
                            // stored hash exactly, as a case-sensitive string comparison.
                            var hashedPassword = SiteHelper.CreatePasswordHash(requestloginModel.Password.Trim(), userEmail.PasswordSaltKey, "SHA1");

                            if (hashedPassword == userEmail.HashedPassword)
                            {
                                // isActive must be exactly true. Any other value falls into the
                                // inactive branch with the same generic failure message.
                                if (userEmail.isActive==true)
                                {
                                    #region Get all role access rights

                                    ISecurityPermissionRepository securityPermissionRepository = new SecurityPermissionRepository();
                                    // The user's full permission list is stored in SessionHelper
                                    // as a side effect. This happens before the access check, so
                                    // the list stays set even when that check fails.
                                    SessionHelper.SecurityPermissionList = securityPermissionRepository.GetAllSecurityPermissionByUserID(userEmail.UserID);
                                    // roleRight is true only if an entry with SecurityKeyID 241
                                    // has HasAccess true. With no such entry, FirstOrDefault
                                    // returns the default value, which Convert.ToBoolean turns
                                    // into false.
                                    bool roleRight = Convert.ToBoolean(SessionHelper.SecurityPermissionList.ToList().Where(s => s.HasAccess == true && s.SecurityKeyID == 241).Select(h => h.HasAccess).FirstOrDefault());

                                    #endregion

                                    if (roleRight)
                                    {
                                        // On success the response carries the email and the
                                        // UserID, but no ErrorType is set and nothing is written
                                        // to the web-service log. Control then falls through to
                                        // the return after the if chain.
                                        responseloginModel.EmailAddress = requestloginModel.EmailAddress;
                                        responseloginModel.CustomMessage = "Authentication succesful.";
                                        responseloginModel.SystemMessage = "";
                                        responseloginModel.ActionName = "UserRepository/GetWebServiceUserLogin";
                                        responseloginModel.IpAddress = CommanHelper.GetIPAddress();
                                        responseloginModel.UserID = userEmail.UserID;
                                    }
                                    else
                                    {
                                        // Every failure branch fills the same fields, sets
                                        // ErrorType to Custom, writes the response with
                                        // SaveWebServiceLog and returns at once. Wrong password,
                                        // unknown email, inactive user and missing permission all
                                        // share the text "Authentication unsuccesful.".
                                        responseloginModel.EmailAddress = requestloginModel.EmailAddress;
                                        responseloginModel.CustomMessage = "Authentication unsuccesful.";
                                        responseloginModel.SystemMessage = "";
                                        responseloginModel.ActionName = "UserRepository/GetWebServiceUserLogin";
                                        responseloginModel.IpAddress = CommanHelper.GetIPAddress();
                                        responseloginModel.ErrorType = "Custom";
                                        errorLog.SaveWebServiceLog(requestloginModel.EmailAddress, responseloginModel.CustomMessage, responseloginModel.SystemMessage,
                                             responseloginModel.ActionName, responseloginModel.IpAddress, responseloginModel.ErrorType);
                                        return responseloginModel;
                                    }

                                }
                                else
                                {
                                    responseloginModel.EmailAddress = requestloginModel.EmailAddress;
                                    responseloginModel.CustomMessage = "Authentication unsuccesful.";
                                    responseloginModel.SystemMessage = "";
                                    responseloginModel.ActionName = "UserRepository/GetWebServiceUserLogin";
                                    responseloginModel.IpAddress = CommanHelper.GetIPAddress();
                                    responseloginModel.ErrorType = "Custom";
                                    errorLog.SaveWebServiceLog(requestloginModel.EmailAddress, responseloginModel.CustomMessage, responseloginModel.SystemMessage,
                                         responseloginModel.ActionName, responseloginModel.IpAddress, responseloginModel.ErrorType);
                                    return responseloginModel;
                                } // IsActive				 

                            }
                            else
                            {
                                responseloginModel.EmailAddress = requestloginModel.EmailAddress;
                                responseloginModel.CustomMessage = "Authentication unsuccesful.";
                                responseloginModel.SystemMessage = "";
                                responseloginModel.ActionName = "UserRepository/GetWebServiceUserLogin";
                                responseloginModel.IpAddress = CommanHelper.GetIPAddress();
                                responseloginModel.ErrorType = "Custom";
                                errorLog.SaveWebServiceLog(requestloginModel.EmailAddress, responseloginModel.CustomMessage, responseloginModel.SystemMessage,
                                     responseloginModel.ActionName, responseloginModel.IpAddress, responseloginModel.ErrorType);
                                return responseloginModel;
                            }

                        }
                        else
                        {
                            responseloginModel.EmailAddress = requestloginModel.EmailAddress;
                            responseloginModel.CustomMessage = "Authentication unsuccesful.";
                            responseloginModel.SystemMessage = "";
                            responseloginModel.ActionName = "UserRepository/GetWebServiceUserLogin";
                            responseloginModel.IpAddress = CommanHelper.GetIPAddress();
                            responseloginModel.ErrorType = "Custom";
                            errorLog.SaveWebServiceLog(requestloginModel.EmailAddress, responseloginModel.CustomMessage, responseloginModel.SystemMessage,
                                 responseloginModel.ActionName, responseloginModel.IpAddress, responseloginModel.ErrorType);
                            return responseloginModel;
                        }
                    }
                    else
                    {
                        responseloginModel.EmailAddress = requestloginModel.EmailAddress;
                        responseloginModel.CustomMessage = "Please enter a valid email address.";
                        responseloginModel.SystemMessage = "";
                        responseloginModel.ActionName = "UserRepository/GetWebServiceUserLogin";
                        responseloginModel.IpAddress = CommanHelper.GetIPAddress();
                        responseloginModel.ErrorType = "Custom";
                        errorLog.SaveWebServiceLog(requestloginModel.EmailAddress, responseloginModel.CustomMessage, responseloginModel.SystemMessage,
                             responseloginModel.ActionName, responseloginModel.IpAddress, responseloginModel.ErrorType);
                        return responseloginModel;
                    }
                }
                else
                {
                    responseloginModel.EmailAddress = requestloginModel.EmailAddress;
                    responseloginModel.CustomMessage = "Please enter a valid email address and password.";
                    responseloginModel.SystemMessage = "";
                    responseloginModel.ActionName = "UserRepository/GetWebServiceUserLogin";
                    responseloginModel.IpAddress = CommanHelper.GetIPAddress();
                    responseloginModel.ErrorType = "Custom";
                    errorLog.SaveWebServiceLog(requestloginModel.EmailAddress, responseloginModel.CustomMessage, responseloginModel.SystemMessage,
                         responseloginModel.ActionName, responseloginModel.IpAddress, responseloginModel.ErrorType);
                    return responseloginModel;
                }
                // Only the success path reaches this return; every other branch has already
                // returned its own response.
                return responseloginModel;
            }
            catch (Exception ex)
            {
                // Unexpected errors are recorded twice: in the web-service log with ErrorType
                // System and the exception message, and in the general error log. The exception is
                // then rethrown, so the filled response never reaches the caller.
                responseloginModel.EmailAddress = requestloginModel.EmailAddress;
                responseloginModel.CustomMessage = "Error generating at Get Web Service User Login.";
                responseloginModel.SystemMessage = ex.Message.ToString();
                responseloginModel.ActionName = "UserRepository/GetWebServiceUserLogin";
                responseloginModel.IpAddress = CommanHelper.GetIPAddress();
                responseloginModel.ErrorType = "System";
                errorLog.SaveWebServiceLog(requestloginModel.EmailAddress, responseloginModel.CustomMessage, responseloginModel.SystemMessage,
                     responseloginModel.ActionName, responseloginModel.IpAddress, responseloginModel.ErrorType);
                errorLog.SaveError("", "System", "UserRepository/GetWebServiceUserLogin",
                       ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Web Service User Login.");
                throw ex;
            }
        }

        /// <summary>
        /// Get All User For Chat
        /// </summary>
        public IList<UserInfo> GetAllUserChat()
        {
            try
            {
                // Projects every user, deleted or not, into the lighter UserInfo shape, since no
                // filter is applied before the list is materialised.
                List<UserInfo> userModels = dataContext.Users.Select(user => new UserInfo()
                {
                    UserID = user.UserID,
                    UserName = user.UserName,
                    EmailAddress = user.EmailAddress,
                    DisplayName = user.DisplayName,
                    isActive = user.isActive,
                    UserProfilePath = user.UserProfilePath,
                    IsChatEnable = user.IsChatEnable
                }).ToList();

                // Duplicate UserIDs are collapsed in memory, keeping the first item of each group,
                // and the result is sorted by DisplayName. For example, rows with ids 3, 3 and 5
                // become one entry for 3 and one for 5.
                userModels = userModels.GroupBy(x => x.UserID).Select(x => x.First()).OrderBy(u => u.DisplayName).ToList();
                return userModels;
            }
            catch (Exception ex)
            {

                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "UserRepository/GetAllUserChat",
                   ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All User Chat");
                throw ex;
            }
        }

        /// <summary>
        /// Add New Synergy User
        /// </summary>
        public int AddNewSynergyUser(UserModel userModel)
        {
            try
            {
                // Hashes the same way as AddNewUser: the plain password arrives in HashedPassword
                // and is trimmed, then hashed with a new salt.
                string hashSalt = SiteHelper.GenerateSalt(8);
                string hashPassword = SiteHelper.CreatePasswordHash(userModel.HashedPassword.Trim(), hashSalt, "SHA1");

                // Users created here start inactive with PasswordResetRequired false, and no
                // UserName is assigned on this path.
                User user = new User
                {
                    DisplayName = userModel.DisplayName,
                    HashedPassword = hashPassword,
                    PasswordSaltKey = hashSalt,
                    CreatedAt = DateTime.Now,
                    EmailAddress = userModel.EmailAddress,
                    PreferLanguage = userModel.PreferLanguage,
                    ActivationDate = DateTime.Now,
                    IsDimensionUser = userModel.IsDimensionUser,
                    PasswordResetRequired = false,
                    isActive = false,
                    UpdatedAt = DateTime.Now,
                    ActivationCode = userModel.ActivationCode,
                    UserProfilePath = userModel.UserProfilePath
                };
                if (userModel.IsChatEnable != null)
                {
                    user.IsChatEnable = userModel.IsChatEnable;
                }
                else
                {
                    user.IsChatEnable = false;
                }
                user.IsDeleted = false;
                // As in AddNewUser, the id is read from user.UserID after AddNew.
                AddNew(user);
                return user.UserID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException exc)
            {
                string errorMessage = string.Empty;
                foreach (var validationErrors in exc.EntityValidationErrors)
                {
                    errorMessage = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessage += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "UserRepository/AddNewSynergyUser",
                   exc.StackTrace.ToString(), exc.Message.ToString(), errorMessage);
                // Unlike AddNewUser, validation failures here are logged and then rethrown, so
                // callers never receive 0 from this path.
                throw exc;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "UserRepository/AddNewSynergyUser",
                   ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at AddNewSynergyUser");
                throw ex;
            }
        }

        /// <summary>
        /// Update Synergy User
        /// </summary>
        public void UpdateSynergyUser(UserModel userModel)
        {
            try
            {
                // Re-hashes the model's HashedPassword as plain text with a fresh salt on every
                // call. The caller must therefore supply the plain password: passing the stored
                // hash would make that hash string the new password.
                string hashSalt = SiteHelper.GenerateSalt(8);
                string hashPassword = SiteHelper.CreatePasswordHash(userModel.HashedPassword.Trim(), hashSalt, "SHA1");
                // A missing user leaves user null, and the next assignment throws. The general
                // catch rethrows that exception without logging it.
                User user = dataContext.Users.FirstOrDefault(u => u.UserID == userModel.UserID);
                user.UserID = userModel.UserID;
                user.UserName = userModel.UserName;
                user.HashedPassword = hashPassword;
                user.PasswordSaltKey = hashSalt;
                // CreatedAt, ActivationDate, LastLockoutDate and ExternalReference are not
                // assigned, so they keep their stored values.
                user.UpdatedAt = DateTime.Now;
                user.EmailAddress = userModel.EmailAddress;
                user.DisplayName = userModel.DisplayName;
                user.PasswordResetRequired = userModel.PasswordResetRequired;
                user.isActive = userModel.isActive;
                user.PreferLanguage = userModel.PreferLanguage;
                user.ActivationCode = userModel.ActivationCode;
                user.IsLockedOut = userModel.IsLockedOut;
                user.UserProfilePath = userModel.UserProfilePath;
                user.IsDimensionUser = userModel.IsDimensionUser;
                // As in UpdateUser, the deleted flag is cleared on every call.
                user.IsDeleted = false;

                if (userModel.IsChatEnable != null)
                {
                    user.IsChatEnable = userModel.IsChatEnable;
                }
                else
                {
                    user.IsChatEnable = false;
                }
                Update(user);
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException exc)
            {
                string errorMessage = string.Empty;
                foreach (var validationErrors in exc.EntityValidationErrors)
                {
                    errorMessage = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessage += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                // Validation failures are logged and swallowed; the caller gets no sign that the
                // update failed.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "UserRepository/UpdateSynergyUser",
                   exc.StackTrace.ToString(), exc.Message.ToString(), errorMessage);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region [Profile Activation]
        /// <summary>
        /// Update Activation User
        /// </summary>
        public void UpdateActivationUser(UserModel userModel)
        {
            try
            {               
                // Leaves HashedPassword and PasswordSaltKey untouched, so activation never changes
                // the password. Unlike UpdateSynergyUser, ActivationDate is copied from the model.
                User user = dataContext.Users.FirstOrDefault(u => u.UserID == userModel.UserID);
                user.UserID = userModel.UserID;
                user.UserName = userModel.UserName;
                user.UpdatedAt = DateTime.Now;
                user.EmailAddress = userModel.EmailAddress;
                user.DisplayName = userModel.DisplayName;
                user.PasswordResetRequired = userModel.PasswordResetRequired;
                user.isActive = userModel.isActive;
                user.PreferLanguage = userModel.PreferLanguage;
                user.ActivationCode = userModel.ActivationCode;
                user.IsLockedOut = userModel.IsLockedOut;
                user.UserProfilePath = userModel.UserProfilePath;
                user.IsDimensionUser = userModel.IsDimensionUser;
                user.ActivationDate = userModel.ActivationDate;
                // Activation also clears the deleted flag and maps a null IsChatEnable to false,
                // the same way the other update paths do.
                user.IsDeleted = false;

                if (userModel.IsChatEnable != null)
                {
                    user.IsChatEnable = userModel.IsChatEnable;
                }
                else
                {
                    user.IsChatEnable = false;
                }
                Update(user);
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException exc)
            {
                string errorMessage = string.Empty;
                foreach (var validationErrors in exc.EntityValidationErrors)
                {
                    errorMessage = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessage += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                // Validation failures are logged and swallowed here too. Any other exception is
                // rethrown.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "UserRepository/UpdateSynergyUser",
                   exc.StackTrace.ToString(), exc.Message.ToString(), errorMessage);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get UserBy Activation Code
        /// </summary>
        public UserModel GetUserByActivationCode(string activationCode)
        {
            try
            {
                // Returns the first user with this activation code, or null. No deleted filter is
                // applied, and ExternalReference is not projected, so it stays at its default on
                // the model.
                var userModels = dataContext.Users
                    .Where(user => user.ActivationCode == activationCode)
                    .Select(user => new UserModel()
                    {
                        UserID = user.UserID,
                        UserName = user.UserName,
                        HashedPassword = user.HashedPassword,
                        PasswordSaltKey = user.PasswordSaltKey,
                        CreatedAt = user.CreatedAt,
                        UpdatedAt = user.UpdatedAt,
                        EmailAddress = user.EmailAddress,
                        DisplayName = user.DisplayName,
                        PasswordResetRequired = user.PasswordResetRequired,
                        isActive = user.isActive,
                        PreferLanguage = user.PreferLanguage,
                        ActivationDate = user.ActivationDate,
                        ActivationCode = user.ActivationCode,
                        IsLockedOut = user.IsLockedOut,
                        LastLockoutDate = user.LastLockoutDate,
                        UserProfilePath = user.UserProfilePath,
                        IsDimensionUser = user.IsDimensionUser,
                        IsChatEnable = user.IsChatEnable,
                        IsDeleted = user.IsDeleted
                    }).FirstOrDefault();
                return userModels;
            }
            catch (Exception ex)
            {

                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "UserRepository/GetUserByActivationCode",
                   ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User By Activation Code");
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Get User By UserID
        /// </summary>
        public UserModel GetUserByID(int userID)
        {
            try
            {
                // Looks up by key without a deleted filter, so deleted users are returned too.
                // IsLockedOut and LastLockoutDate are not projected.
                var userModels = dataContext.Users.Where(user => user.UserID == userID)
                    .Select(user => new UserModel()
                    {
                        UserID = user.UserID,
                        UserName = user.UserName,
                        HashedPassword = user.HashedPassword,
                        PasswordSaltKey = user.PasswordSaltKey,
                        CreatedAt = user.CreatedAt,
                        UpdatedAt = user.UpdatedAt,
                        EmailAddress = user.EmailAddress,
                        DisplayName = user.DisplayName,
                        PasswordResetRequired = user.PasswordResetRequired,
                        isActive = user.isActive,
                        PreferLanguage = user.PreferLanguage,
                        ActivationDate = user.ActivationDate,
                        ActivationCode = user.ActivationCode,
                        UserProfilePath = user.UserProfilePath,
                        IsDimensionUser = user.IsDimensionUser,
                        IsChatEnable = user.IsChatEnable,
                        ExternalReference = user.ExternalReference,
                        IsDeleted = user.IsDeleted
                    }).FirstOrDefault();
                return userModels;
            }
            catch (Exception ex)
            {

                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "UserRepository/GetUserByID",
                   ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User By ID");
                throw ex;
            }
        }

        /// <summary>
        /// Get User By UserID (same lookup as GetUserByID)
        /// </summary>
        public UserModel GetUserByUserID(int userID)
        {
            // Delegates fully to GetUserByID, so any failure is logged under that method's name.
            return GetUserByID(userID);
        }

        /// <summary>
        /// Get User For Set Profile Image
        /// </summary>
        public IList<UserModel> GetAllSetCacheProfileImage()
        {
            try
            {
                // Selects chat-enabled users that have a profile path, whether deleted or not. A
                // NULL IsDimensionUser becomes false inside the query, and the list is sorted by
                // DisplayName.
                List<UserModel> userModels = dataContext.Users
                    .Where(u => u.IsChatEnable == true && u.UserProfilePath != null)
                    .Select(user => new UserModel()
                    {
                        UserID = user.UserID,
                        UserName = user.UserName,
                        HashedPassword = user.HashedPassword,
                        PasswordSaltKey = user.PasswordSaltKey,
                        CreatedAt = user.CreatedAt,
                        UpdatedAt = user.UpdatedAt,
                        EmailAddress = user.EmailAddress,
                        DisplayName = user.DisplayName,
                        PasswordResetRequired = user.PasswordResetRequired,
                        isActive = user.isActive,
                        ActivationDate = user.ActivationDate,
                        ActivationCode = user.ActivationCode,
                        UserProfilePath = user.UserProfilePath,
                        IsDimensionUser = user.IsDimensionUser == null ? false : user.IsDimensionUser,
                        IsChatEnable = user.IsChatEnable,
						ExternalReference=user.ExternalReference,
                        IsDeleted = user.IsDeleted
                    }).OrderBy(u => u.DisplayName).ToList();
                return userModels;
            }
            catch (Exception ex)
            {

                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "UserRepository/GetAllSetCacheProfileImage",
                   ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllSetCacheProfileImage");
                throw ex;
            }
        }

        /// <summary>
        /// Get All Dimension User For Security
        /// </summary>
        public IList<UserModel> GetAllDimensionUser(int UserId)
        {
            try
            {
                // First collects the dimension value ids assigned to UserId, then every distinct
                // user sharing any of them. Contains on the in-memory list becomes an IN list in
                // the SQL. UserId itself appears in the result whenever it has at least one value.
                List<int> dimensionValue = dataContext.UserDimensionValues.Where(u => u.UserID == UserId).Select(u => u.DimensionValueID).ToList();
                var userIds = dataContext.UserDimensionValues.Where(userDimensionValue => dimensionValue.Contains(userDimensionValue.DimensionValueID)).Select(userDimensionValue => new UserDimensionValueModel()
                {
                    UserID = userDimensionValue.UserID
                }).Distinct().ToList();
                // The ids are joined into one comma-separated string. Users 5, 7 and 9, for
                // example, give "5,7,9,", and TrimEnd then removes the trailing comma to leave
                // "5,7,9".
                var userIdList = "";
                foreach (UserDimensionValueModel userIdvalue in userIds)
                    {
                    userIdList += userIdvalue.UserID + ",";
                 }
                userIdList = userIdList.TrimEnd(',');
                
                // If UserId has no dimension values, the string is empty and falls back to UserId
                // alone, so the procedure always receives at least one id.
                if (userIdList == "")
                    {
                        userIdList = Convert.ToString(UserId);
                    }
                
                // The whole joined string goes to the stored procedure as the single parameter
                // @p0.
                var entities = dataContext.GetAllDimensionUserLists.SqlQuery("GetAllDimensionUserList @p0", userIdList);
                // Filtering, mapping and sorting then run in memory over the procedure's rows,
                // keeping IsDeleted false or NULL as GetAllUser does and mapping a NULL
                // IsDimensionUser to false.
                List<UserModel> userModels = entities.Where(user => user.IsDeleted == false || user.IsDeleted == null)
                    .Select(user => new UserModel()
                    {
                        UserID = user.UserID,
                        UserName = user.UserName,
                        HashedPassword = user.HashedPassword,
                        PasswordSaltKey = user.PasswordSaltKey,
                        CreatedAt = user.CreatedAt,
                        UpdatedAt = user.UpdatedAt,
                        EmailAddress = user.EmailAddress,
                        DisplayName = user.DisplayName,
                        PasswordResetRequired = user.PasswordResetRequired,
                        isActive = user.isActive,
                        ActivationDate = user.ActivationDate,
                        ActivationCode = user.ActivationCode,
                        UserProfilePath = user.UserProfilePath,
                        IsDimensionUser = user.IsDimensionUser == null ? false : user.IsDimensionUser,
                        IsChatEnable = user.IsChatEnable,
                        ExternalReference = user.ExternalReference,
                        IsDeleted = user.IsDeleted
                    }).OrderBy(u => u.DisplayName).ToList();
                return userModels;
            }
            catch (Exception ex)
            {

                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "UserRepository/GetAllDimensionUser",
                   ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllDimensionUser");
                throw ex;
            }
        }
    }
}
