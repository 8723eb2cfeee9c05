/*
 * Creates, updates and reads per-user setting rows that link a user to a module with an IsDefault
 * flag, copying fields between UserSettingModel and the UserSetting entity. Inserts and updates go
 * through the inherited BaseRepository AddNew and Update helpers. The update and the read look
 * rows up directly on the inherited dataContext. Entity validation failures in the two write
 * methods are logged through ErrorLogHandling and turned into a result value of 0 or false instead
 * of an exception, while other exceptions propagate unchanged. The read logs any failure and then
 * rethrows it.
 */
using System;
using System.Data.Entity.Validation;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    public class UserSettingRepository : BaseRepository<UserSetting, CalvoVioDBContext>, IUserSettingRepository
    {
        #region[AddNewUserSetting]
        public int AddNewUserSetting(UserSettingModel usersettingModel)
        {
            try
            {
                var usersettingobj = new UserSetting();

                // The ID is copied from the model; the value returned at the end is whatever this
                // property holds after base.AddNew has run.
                usersettingobj.UserSettingID = usersettingModel.UserSettingID;
                usersettingobj.UserID = usersettingModel.UserID;
                usersettingobj.ModuleID = usersettingModel.ModuleID;
                usersettingobj.IsDefault = usersettingModel.IsDefault;
                usersettingobj.CreatedUser = usersettingModel.CreatedUser;
                usersettingobj.UpdatedUser = usersettingModel.UpdatedUser;
                // Only CreatedAt is stamped on insert, so UpdatedAt keeps the entity's default
                // until UpdateUserSetting sets it.
                usersettingobj.CreatedAt = DateTime.Now;


                base.AddNew(usersettingobj);
                // The caller receives the stored setting's ID, which it can pass to
                // UpdateUserSetting later.
                return usersettingobj.UserSettingID;

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var outputLines = string.Empty;
                foreach (var validationResult in dbEx.EntityValidationErrors)
                {
                    outputLines = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);
                    foreach (var error in validationResult.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "UserSettingRepository/AddNewUserSetting", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);
                // A validation failure is logged and then swallowed, so a 0 result is the caller's
                // only sign that the insert was rejected.
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #region[UpdateUserSetting]
        public bool UpdateUserSetting(UserSettingModel usersettingModel)
        {
            try
            {
                // The row is fetched through the context and edited in place before base.Update.
                // CreatedUser and CreatedAt are not copied from the model, so they keep their
                // stored values.
                var usersettingobj = dataContext.UserSettings.FirstOrDefault(usersetting => usersetting.UserSettingID == usersettingModel.UserSettingID);
                usersettingobj.UserSettingID = usersettingModel.UserSettingID;
                usersettingobj.UserID = usersettingModel.UserID;
                usersettingobj.ModuleID = usersettingModel.ModuleID;
                usersettingobj.IsDefault = usersettingModel.IsDefault;
                usersettingobj.UpdatedUser = usersettingModel.UpdatedUser;
                // Each update restamps UpdatedAt from the server's local clock, whatever value the
                // model carries.
                usersettingobj.UpdatedAt = DateTime.Now;
                base.Update(usersettingobj);
                return true;

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var outputLines = string.Empty;
                foreach (var validationResult in dbEx.EntityValidationErrors)
                {
                    outputLines = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);
                    foreach (var error in validationResult.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "UserSettingRepository/UpdateUserSetting;", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);
                // As with the insert, a validation failure is logged and reported only through the
                // false result, not as an exception.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion
        #region[GetUserSettingByUserID]
        public UserSettingModel GetUserSettingByUserID(int userId)
        {
            UserSettingModel UserSetting = null;
            try
            {
                // The query has no ordering, so when a user has several settings rows, it does not
                // fix which one FirstOrDefault returns. Nullable audit fields are copied as they
                // are, without the "?? 0" mapping used for user roles.
                UserSetting = dataContext.UserSettings.Where(usersetting => usersetting.UserID == userId).
                    Select(usersetting => new UserSettingModel()
                    {

                        UserSettingID = usersetting.UserSettingID,
                        ModuleID = usersetting.ModuleID,
                        UserID = usersetting.UserID,
                        IsDefault = usersetting.IsDefault,
                        CreatedUser = usersetting.CreatedUser,
                        UpdatedUser = usersetting.UpdatedUser,
                        CreatedAt = usersetting.CreatedAt,
                        UpdatedAt = usersetting.UpdatedAt
                    }).FirstOrDefault();
            }
            catch (Exception ex)
            {

                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "UserSettingRepository/GetUserSettingByUserID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Setting By UserID");
                throw ex;
            }


            // The result is null when the user has no settings row, so callers must check it
            // before use.
            return UserSetting;
        }
        #endregion

    }
}
