/*
 * Lists the users assigned to one status under one security key, as part of the partial
 * StatusRepository. One query keeps users whose ID appears in the status's permission rows. A
 * second joins users to permission rows that carry SecuritySettingID 2 under the same status and
 * key. Both queries are shaped into DTO.UserModel records, combined with Union, sorted by
 * DisplayName and read into a list in one step. Any exception is logged through ErrorLogHandling
 * and thrown again.
 */
#region Using area...
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using System.Data.Entity.Validation;
using System.Transactions;
using System.Data;
using CalvoVio.Helper;
#endregion

namespace CalvoVio.Model.Repository
{
    public partial class StatusRepository : BaseRepository<Status, CalvoVioDBContext>, IStatusRepository
    {
        /// <summary>
        /// Returns every user with at least one StatusPermissions row matching both statusID and
        /// securityKeyId. If none match, it returns an empty list rather than null.
        /// </summary>
        public IList<DTO.UserModel> GetUserAssignToStatus(int statusID, int securityKeyId)
        {
            IList<DTO.UserModel> userModel;
            ErrorLogHandling objError;

            try
            {
                List<DTO.UserModel> userModel1;

                // The cast to int? gives this sequence the same nullable type as the UserID
                // compared in the join below. This is only a query and is composed into the next
                // one rather than run on its own.
                var statusPermissions = from statusPermission in dataContext.StatusPermissions 
                                     where statusPermission.StatusID == statusID 
                                     && statusPermission.SecurityKeyID == securityKeyId
                                     select (int?)statusPermission.UserID;

                // Contains tests membership instead of joining, so a user with many matching
                // permission rows still appears only once here.
                var userJoinPermissions = from users in dataContext.Users
                                          where statusPermissions.Contains(users.UserID)
                                          select new DTO.UserModel()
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
                                              ActivationCode = users.ActivationCode,
                                              IsDimensionUser = users.IsDimensionUser
                                          };

                // Any permission row with SecuritySettingID 2 for this status and key counts. A
                // user with several such rows shows up more than once here until the Union
                // merges them.
                var securitySetttingDefault = from users in dataContext.Users
                                              join rp in dataContext.StatusPermissions on (int?)users.UserID equals rp.UserID
                                              where rp.SecuritySettingID == 2 && rp.StatusID == statusID && rp.SecurityKeyID == securityKeyId
                                              select new DTO.UserModel()
                                              {
                                                  // This field list must match the first projection,
                                                  // because Union merges records only when every
                                                  // projected value is equal.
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
                                                  ActivationCode = users.ActivationCode,
                                                  IsDimensionUser = users.IsDimensionUser
                                              };

                // Nothing reaches the database until ToList, where Union, OrderBy and the subquery
                // run as one query. For example, a user holding a setting 1 row and a setting 2
                // row for status 5 and key 3 comes out once from the first query and once from the
                // second. After Union, that user is a single record.
                userModel1 = userJoinPermissions.Union(securitySetttingDefault).OrderBy(u => u.DisplayName).ToList();
                userModel = userModel1;
            }
            catch (Exception e)
            {
                objError = new ErrorLogHandling();
                // The error is logged with an empty first argument, the fixed name System and this
                // method's path. It is then rethrown, so callers still see the failure and get no
                // return value.
                objError.SaveError("", "System", "StatusRepository/GetUserAssignToStatus", e.StackTrace.ToString(), e.Message.ToString(),
                    "Error generating at Get User Assign To Status");
                throw e;
            }
            return userModel;
        }
    }
}
