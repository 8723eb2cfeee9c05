/*
 * Returns the users who hold no status permission for a given status and security key, as user
 * models sorted by display name. It builds deferred LINQ queries over the repository's data
 * context that run only when the list is built at the end. Failures are logged through the error
 * handler and rethrown.
 */
using CalvoVio.DAL.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using CalvoVio.DAL;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    public partial class StatusRepository : BaseRepository<Status, CalvoVioDBContext>, IStatusRepository
    {
        /// <summary>
        /// Both IDs are matched exactly, so if no permission row matches, the excluded set is empty
        /// and every user qualifies.
        /// </summary>
        public IList<UserModel> GetUserNotAssignToStatus(int statusID, int securityKeyId)
        {
            try
            {
                // This only defines the query for the user IDs to exclude and does not run it;
                // both queries below reuse it.
                var statusPermissions = dataContext.StatusPermissions.Where(statusPermission => statusPermission.StatusID == statusID && statusPermission.SecurityKeyID == securityKeyId).Select(statusPermission => statusPermission.UserID);
                // Every user outside the excluded set, with each user column copied into a
                // UserModel, including the password hash and salt.
                var unassignedUsers = dataContext.Users.Where(users => !statusPermissions.Contains(users.UserID)).Select(users => new UserModel() { UserID = users.UserID, UserName = users.UserName, HashedPassword = users.HashedPassword,
                                            PasswordSaltKey = users.PasswordSaltKey, CreatedAt = users.CreatedAt, UpdatedAt = users.UpdatedAt, EmailAddress = users.EmailAddress,
                                            DisplayName = users.DisplayName, PasswordResetRequired = users.PasswordResetRequired, isActive = users.isActive, 
                                            PreferLanguage = users.PreferLanguage, ActivationDate = users.ActivationDate, ActivationCode = users.ActivationCode, IsDimensionUser = users.IsDimensionUser
                                        });

                // These are users joined to their permission rows where SecuritySettingID is 2,
                // again minus the excluded set. A user with several such rows yields one row per
                // match before this result is combined with the query above by Union.
                var StatusPermissionUserList = 
                            (from users in dataContext.Users 
                            join rp in dataContext.StatusPermissions on users.UserID equals rp.UserID
                            where rp.SecuritySettingID == 2 && !statusPermissions.Contains(users.UserID)
                            select new { users, rp } into h
                            select new UserModel
                            {
                                UserID = h.users.UserID, UserName = h.users.UserName,
                                HashedPassword = h.users.HashedPassword,
                                PasswordSaltKey = h.users.PasswordSaltKey,
                                CreatedAt = h.users.CreatedAt, UpdatedAt = h.users.UpdatedAt,
                                EmailAddress = h.users.EmailAddress,
                                DisplayName = h.users.DisplayName, 
                                PasswordResetRequired = h.users.PasswordResetRequired,
                                isActive = h.users.isActive, 
                                PreferLanguage = h.users.PreferLanguage, 
                                ActivationDate = h.users.ActivationDate, 
                                ActivationCode = h.users.ActivationCode,
                                IsDimensionUser = h.users.IsDimensionUser
                            }).Union(unassignedUsers);


                // Ordering is applied after the union so the whole combined result is sorted, and
                // ToList is where the queries execute.
                return StatusPermissionUserList.OrderBy(u => u.DisplayName).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // Records the method name, stack trace and message before the exception is
                // rethrown to the caller.
                errorLogHandling.SaveError("", "System", "StatusRepository/GetUserNotAssignToStatus", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Not Assign To Status");
                throw ex;
            }
        }
    }
}
