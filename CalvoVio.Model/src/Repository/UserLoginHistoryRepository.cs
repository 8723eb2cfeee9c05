/*
 * Records user sign-ins and later updates them, with rows keyed by login history ID and looked up
 * by session ID. AddUserLoginHistory creates a row with the login time set to now.
 * GetUserLogbySessionID returns the newest row for a session. UpdateUserLoginHistory overwrites a
 * stored row with every field of the supplied model and is the only method here that writes
 * LogoutDateAndTime. Because the update also copies the login time, a caller changing a session
 * should read the row first and pass it back with only the intended fields changed.
 */
using System;
using System.Data.Entity.Validation;
using System.Linq;

using CalvoVio.DAL.Entity;
using CalvoVio.DAL;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository
{
    public class UserLoginHistoryRepository : BaseRepository<DAL.Entity.UserLoginHistory, DAL.CalvoVioDBContext>, IUserLoginHistoryRepository
    {
        /// <summary>
        /// The login time is taken from DateTime.Now rather than from the model, and
        /// LogoutDateAndTime is left unset. The model's UserLoginHistoryID is copied as it stands.
        /// Returns true once AddNew completes.
        /// </summary>
        public bool AddUserLoginHistory(UserLoginHistoryModel userLoginHistoryModel)
        {
            DAL.Entity.UserLoginHistory MasterUserLogs;

            try
            {
                MasterUserLogs = new DAL.Entity.UserLoginHistory();
                MasterUserLogs.UserLoginHistoryID = userLoginHistoryModel.UserLoginHistoryID;
                MasterUserLogs.IPAddress = userLoginHistoryModel.IPAddress;
                MasterUserLogs.UserID = userLoginHistoryModel.UserID;
                MasterUserLogs.EmailAddress = userLoginHistoryModel.EmailAddress;
                MasterUserLogs.SessionID = userLoginHistoryModel.SessionID;
                MasterUserLogs.LoginDateAndTime = DateTime.Now;
                AddNew(MasterUserLogs);
                return true;
            }
            catch (DbEntityValidationException DbEx)
            {
                // Validation errors are formatted as the entity's type and state plus one line per
                // property error, logged, and rethrown; the general catch below rethrows other
                // exceptions without logging them.
                string errormessage = string.Empty;
                foreach (DbEntityValidationResult validationError in DbEx.EntityValidationErrors)
                {

                    errormessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationError.Entry.Entity.GetType().Name, validationError.Entry.State);

                    foreach (DbValidationError error in validationError.ValidationErrors)
                    {
                        errormessage += Environment.NewLine +
                        string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling objerrorlog = new ErrorLogHandling();
                objerrorlog.SaveError("", "System", "UserLoginHistoryRepository/AddUserLoginHistory", DbEx.StackTrace.ToString(), DbEx.Message.ToString(), errormessage);
                throw DbEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public UserLoginHistoryModel GetUserLogbySessionID(string SessionID)
        {
            try
            {
                // If a session ID has several rows, the descending sort on LoginDateAndTime makes
                // FirstOrDefault pick the most recent login; for example, of an earlier and a
                // later login under the same session, the later row is returned. If no row
                // matches, null is returned.
                var l = dataContext.UserLoginHistories.Where(a => a.SessionID == SessionID).OrderByDescending(a => a.LoginDateAndTime).Select(a => new UserLoginHistoryModel
                {
                    UserLoginHistoryID = a.UserLoginHistoryID,
                    EmailAddress = a.EmailAddress,
                    SessionID = a.SessionID,
                    IPAddress = a.IPAddress,
                    LogoutDateAndTime = a.LogoutDateAndTime,
                    LoginDateAndTime = a.LoginDateAndTime,
                    UserID = a.UserID,

                }).FirstOrDefault();
                return l;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objerrorlog = new ErrorLogHandling();
                objerrorlog.SaveError("", "System", "UserLoginHistoryRepository/GetUserLogbySessionID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Log by Session ID");
                throw ex;
            }
        }

        /// <summary>
        /// Finds the stored row by UserLoginHistoryID and replaces the IP address, user, email,
        /// session, login time and logout time with the model's values. Any field the caller leaves
        /// at its default therefore overwrites the stored value. Passing back the model from
        /// GetUserLogbySessionID with only LogoutDateAndTime changed keeps the other fields intact.
        /// </summary>
        public bool UpdateUserLoginHistory(UserLoginHistoryModel userLoginHistoryModel)
        {
            UserLoginHistory MasterUserLogs;
            try
            {
                MasterUserLogs = dataContext.UserLoginHistories.Where(userlog => userlog.UserLoginHistoryID == userLoginHistoryModel.UserLoginHistoryID).FirstOrDefault();
                MasterUserLogs.IPAddress = userLoginHistoryModel.IPAddress;
                MasterUserLogs.UserID = userLoginHistoryModel.UserID;
                MasterUserLogs.EmailAddress = userLoginHistoryModel.EmailAddress;
                MasterUserLogs.SessionID = userLoginHistoryModel.SessionID;
                MasterUserLogs.LoginDateAndTime = userLoginHistoryModel.LoginDateAndTime;
                MasterUserLogs.LogoutDateAndTime = userLoginHistoryModel.LogoutDateAndTime;
                this.Update(MasterUserLogs);
                return true;
            }
            catch (DbEntityValidationException DbEx)
            {
                // Unlike the add methods, a validation failure here is logged and reported as
                // false instead of being rethrown, so callers must check the return value to
                // notice it.
                string errormessage = string.Empty;
                foreach (DbEntityValidationResult validationError in DbEx.EntityValidationErrors)
                {

                    errormessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationError.Entry.Entity.GetType().Name, validationError.Entry.State);

                    foreach (DbValidationError error in validationError.ValidationErrors)
                    {
                        errormessage += Environment.NewLine +
                        string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling objerrorlog = new ErrorLogHandling();
                objerrorlog.SaveError("", "System", "UserLoginHistoryRepository/UpdateUserLoginHistory", DbEx.StackTrace.ToString(), DbEx.Message.ToString(), errormessage);
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception is rethrown without a log entry.
                throw ex;
            }
        }
    }
}
