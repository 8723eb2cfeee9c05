/*
 * Reads and writes configuration-setting rows through the Entity Framework context and the
 * AddNew/Update helpers inherited from BaseRepository. Fields are copied between the
 * ConfigurationSetting entity and ConfigurationSettingModel in both directions. The read methods
 * project into the model inside the LINQ query itself. The add and update methods build a new
 * entity from the model, stamp the current local time, and pass it to the base class. Read
 * failures and validation failures are logged through ErrorLogHandling.SaveError. An update
 * validation failure becomes a false result; every other failure is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Linq;
using System.Web;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The dataContext field, AddNew and Update used below all come from BaseRepository, bound here
    /// to ConfigurationSetting and CalvoVioDBContext.
    /// </summary>
    public class ConfigurationSettingRepository : BaseRepository<ConfigurationSetting, CalvoVioDBContext>, IConfigurationSettingRepository
    {
        public IList<ConfigurationSettingModel> GetAllConfigurationSetting()
        {
            try
            {
                // The Select is part of the query, so only the mapped columns are read. ToList
                // yields a List, so the as cast succeeds, and an empty table gives an empty list
                // rather than null.
                IList<ConfigurationSettingModel> returnValue = (dataContext.ConfigurationSettings.Select(configurationsetting => new ConfigurationSettingModel()
                {
                    ConfigurationSettingID = configurationsetting.ConfigurationSettingID,
                    LayoutDeshboardDetail = configurationsetting.LayoutDeshboardDetail,
                    LayoutLoginDetail = configurationsetting.LayoutLoginDetail,
                    LogoPath = configurationsetting.LogoPath,
                    LayoutForgotPasswordDetail = configurationsetting.LayoutForgotPasswordDetail,
                    LayoutResetPasswordDetail = configurationsetting.LayoutResetPasswordDetail,
                    CreatedAt = configurationsetting.CreatedAt,
                    UpdatedAt = configurationsetting.UpdatedAt,
                    CreatedUser = configurationsetting.CreatedUser,
                    UpdatedUser = configurationsetting.UpdatedUser,
                    IsNotifications = configurationsetting.IsNotifications
                }).ToList() as List<ConfigurationSettingModel>);
                return returnValue;
            }
            catch (Exception ex)
            {
                // The failure is logged under this method's path before being rethrown, so it is
                // recorded even if a caller later swallows it.
                ErrorLogHandling erHandling = new ErrorLogHandling();
                erHandling.SaveError("", "System", "ConfigurationSettingRepository/GetAllConfigurationSetting", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Configuration Setting");
                throw ex;
            }
        }

        public int AddNewConfigurationSetting(ConfigurationSettingModel configurationSettingModel)
        {
            try
            {
                // CreatedAt comes from the server's local clock. UpdatedAt and UpdatedUser are not
                // set on a new row.
                ConfigurationSetting configurationsettingEntity = new ConfigurationSetting
                {
                    LayoutDeshboardDetail = configurationSettingModel.LayoutDeshboardDetail,
                    LayoutLoginDetail = configurationSettingModel.LayoutLoginDetail,
                    LogoPath = configurationSettingModel.LogoPath,
                    LayoutForgotPasswordDetail = configurationSettingModel.LayoutForgotPasswordDetail,
                    LayoutResetPasswordDetail = configurationSettingModel.LayoutResetPasswordDetail,
                    CreatedAt = DateTime.Now,
                    CreatedUser = configurationSettingModel.CreatedUser,
                    IsNotifications = configurationSettingModel.IsNotifications
                };

                // On a validation failure the error is logged and the exception is rethrown, so the
                // caller does not receive the success value.
                this.AddNew(configurationsettingEntity);
            }
            catch (DbEntityValidationException ex)
            {
                string ErrorsMessage = string.Empty;
                foreach (var DbEntityValidationResult in ex.EntityValidationErrors)
                {
                    // ErrorsMessage is reassigned, not appended, for each failing entity. With two
                    // invalid entities, only the second entity's header and property lines reach
                    // the log.
                    ErrorsMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", DbEntityValidationResult.Entry.Entity.GetType().Name, DbEntityValidationResult.Entry.State);

                    foreach (var validationError in DbEntityValidationResult.ValidationErrors)
                    {
                        // Each property error adds one line under the header, so an entity with
                        // three errors logs four lines.
                        ErrorsMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling erHandling = new ErrorLogHandling();
                erHandling.SaveError("", "System", "ConfigurationSettingRepository/AddNewConfigurationSetting", ex.StackTrace.ToString(), ex.Message.ToString(), ErrorsMessage);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
            catch (Exception ex)
            {
                // Non-validation failures are rethrown without logging. This catch has to follow
                // the DbEntityValidationException one, because C# rejects a general catch placed
                // before a more specific one.
                throw ex;
            }

            // This line is reached only when AddNew returned normally. The result is then always
            // 0, so callers get no new ID from this method.
            return 0;
        }

        public bool UpdateConfigurationSetting(ConfigurationSettingModel configurationSettingModel)
        {
            try
            {
                // The model's ConfigurationSettingID tells Update which row to write. CreatedAt
                // and CreatedUser are not copied onto this entity.
                ConfigurationSetting configurationsettingEntity = new ConfigurationSetting
                {
                    ConfigurationSettingID = configurationSettingModel.ConfigurationSettingID,
                    LayoutDeshboardDetail = configurationSettingModel.LayoutDeshboardDetail,
                    LayoutLoginDetail = configurationSettingModel.LayoutLoginDetail,
                    LogoPath = configurationSettingModel.LogoPath,
                    LayoutForgotPasswordDetail = configurationSettingModel.LayoutForgotPasswordDetail,
                    LayoutResetPasswordDetail = configurationSettingModel.LayoutResetPasswordDetail,
                    UpdatedAt = DateTime.Now,
                    UpdatedUser = configurationSettingModel.UpdatedUser,
                    IsNotifications = configurationSettingModel.IsNotifications
                };

                // Only a validation failure is logged and absorbed here, and the method then returns
                // false. Other exceptions are rethrown to the caller.
                this.Update(configurationsettingEntity);
            }
            catch (DbEntityValidationException ex)
            {
                string ErrorsMessage = string.Empty;
                foreach (var DbEntityValidationResult in ex.EntityValidationErrors)
                {
                    // As in the add path, each failing entity overwrites the message, so only the
                    // last entity's errors are logged.
                    ErrorsMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", DbEntityValidationResult.Entry.Entity.GetType().Name, DbEntityValidationResult.Entry.State);

                    foreach (var validationError in DbEntityValidationResult.ValidationErrors)
                    {
                        ErrorsMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling erHandling = new ErrorLogHandling();
                erHandling.SaveError("", "System", "ConfigurationSettingRepository/UpdateConfigurationSetting", ex.StackTrace.ToString(), ex.Message.ToString(), ErrorsMessage);
                // False means only that validation failed and was logged. Any other exception
                // reaches the caller instead.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // True is returned whenever Update completes without throwing.
            return true;
        }

        public ConfigurationSettingModel GetConfigurationSettingByConfigurationSettingID(int configurationsettingId)
        {
            try
            {
                // The filter on the key followed by FirstOrDefault returns null when no row has
                // that ID, so callers must check for null before using the result.
                ConfigurationSettingModel returnValue = (this.dataContext.ConfigurationSettings.Where(configurationsetting => configurationsetting.ConfigurationSettingID == configurationsettingId)
                    .Select(configurationsetting => new ConfigurationSettingModel()
                {
                    ConfigurationSettingID = configurationsetting.ConfigurationSettingID,
                    LayoutDeshboardDetail = configurationsetting.LayoutDeshboardDetail,
                    LayoutLoginDetail = configurationsetting.LayoutLoginDetail,
                    LogoPath = configurationsetting.LogoPath,
                    LayoutForgotPasswordDetail = configurationsetting.LayoutForgotPasswordDetail,
                    LayoutResetPasswordDetail = configurationsetting.LayoutResetPasswordDetail,
                    CreatedAt = configurationsetting.CreatedAt,
                    UpdatedAt = configurationsetting.UpdatedAt,
                    CreatedUser = configurationsetting.CreatedUser,
                    UpdatedUser = configurationsetting.UpdatedUser,
                    IsNotifications = configurationsetting.IsNotifications
                }).FirstOrDefault() as ConfigurationSettingModel);
                return returnValue;
            }
            catch (Exception ex)
            {
                // The failure is logged under this method's path, then rethrown to the caller.
                ErrorLogHandling erHandling = new ErrorLogHandling();
                erHandling.SaveError("", "System", "ConfigurationSettingRepository/GetConfigurationSettingByConfigurationSettingID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Configuration Setting By Configuration SettingID");
                throw ex;
            }
        }
    }
}
