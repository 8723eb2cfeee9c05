/*
 * Reads, inserts and updates security configuration rows (captcha, lockout, session, password and
 * e-mail rate settings) through the Entity Framework context inherited from BaseRepository,
 * copying every field by hand between the SecurityConfiguration entity and the
 * SecurityConfigurationModel DTO. Reads project straight into the DTO inside the query, while
 * writes build or load an entity and pass it to the inherited AddNew or Update. Failures go to
 * ErrorLogHandling.SaveError, tagged with the method's "Repository/Method" path, but the methods
 * treat them differently. The read logs any exception and rethrows it. The writes log entity
 * validation errors and swallow them, and they rethrow other exceptions without logging. The class
 * declares no fields of its own, so its methods need no particular calling order.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;


namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// SecurityConfigurationRepository Class is contain Security Configuration methods and operations.
    /// </summary>
    public class SecurityConfigurationRepository : BaseRepository<SecurityConfiguration, CalvoVioDBContext>, ISecurityConfigurationRepository
    {
        /// <summary>
        /// Get the SecurityConfigurationModel value pairs from database
        /// </summary>
        /// <returns> the SecurityConfigurationModel value pairs</returns>
        public IList<SecurityConfigurationModel> GetAllSecurityConfiguration()
        {
            try
            {
                // The Select runs as part of the database query, so only the listed columns are
                // read and each row becomes one DTO. ToList executes the query at once, so any
                // query error is raised inside this try block. An empty table yields an empty
                // list, not null. A field added to the entity and model must also be added here,
                // or reads leave it at its default.
                var lstSecurityConfiguration = dataContext.SecurityConfigurations.Select(securityConfiguration =>
                                                    new SecurityConfigurationModel
                                                    {
                                                        SecurityConfigurationID = securityConfiguration.SecurityConfigurationID,
                                                        EnableCaptcha = securityConfiguration.EnableCaptcha,
                                                        lockMinute = securityConfiguration.lockMinute,
                                                        AllowNoOfLoginAttempt = securityConfiguration.AllowNoOfLoginAttempt,
                                                        SessionTimeOut = securityConfiguration.SessionTimeOut,
                                                        EnableLockUser = securityConfiguration.EnableLockUser,
                                                        CreatedAt = securityConfiguration.CreatedAt,
                                                        UpdatedAt = securityConfiguration.UpdatedAt,
                                                        CreatedUser = securityConfiguration.CreatedUser,
                                                        UpdatedUser = securityConfiguration.UpdatedUser,
                                                        EnableFlex = securityConfiguration.EnableFlex,
                                                        EnableGraphs = securityConfiguration.EnableGraphs,
                                                        PasswordMinimumLength = securityConfiguration.PasswordMinimumLength,
                                                        NumberInPassword = securityConfiguration.NumberInPassword,
                                                        StrangeInPassword = securityConfiguration.StrangeInPassword,
                                                        EnablePassword = securityConfiguration.EnablePassword,
                                                        CharacterInPassword = securityConfiguration.CharacterInPassword,
                                                        IsUseSamePassword = securityConfiguration.IsUseSamePassword,
                                                        UnlimitedSessionTime = securityConfiguration.UnlimitedSessionTime,
                                                        AllowEmailPerPeriod = securityConfiguration.AllowEmailPerPeriod,
                                                        PeriodInMinutes = securityConfiguration.PeriodInMinutes,
                                                        IsPreventSpam = securityConfiguration.IsPreventSpam,
                                                    }).ToList();
                // Two rows in the table give a list of two models, in whatever order the database
                // returns them, since no OrderBy is applied.
                return lstSecurityConfiguration;
            }
            catch (Exception e)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // Logged with an empty first argument and "System" as the user text, and the last
                // argument names the operation so the entry can be traced to this read.
                errorLogHandling.SaveError(string.Empty, "System", "SecurityConfigurationRepository/GetAllSecurityConfiguration", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get All Security Configuration");
                // The exception is rethrown after logging, so callers still see the failure; of
                // the three methods, only this one logs general exceptions.
                throw e;
            }
        }

        /// <summary>
        /// add new SecurityConfigurationModel
        /// </summary>
        /// <returns>always 0.</returns>
        public int AddNewSecurityConfiguration(SecurityConfigurationModel securityConfigurationModel)
        {
            try
            {
                // Builds one new entity from the model, despite the list-like name. UpdatedAt and
                // UpdatedUser are not set, so a new row starts without them, and CreatedAt comes
                // from the server's local clock rather than from the model.
                var lstSecurityConfiguration = new SecurityConfiguration
                {
                    SecurityConfigurationID = securityConfigurationModel.SecurityConfigurationID,
                    EnableCaptcha = securityConfigurationModel.EnableCaptcha,
                    SessionTimeOut = securityConfigurationModel.SessionTimeOut,
                    lockMinute = securityConfigurationModel.lockMinute,
                    AllowNoOfLoginAttempt = securityConfigurationModel.AllowNoOfLoginAttempt,
                    EnableLockUser = securityConfigurationModel.EnableLockUser,
                    CreatedAt = DateTime.Now,
                    CreatedUser = securityConfigurationModel.CreatedUser,
                    EnableFlex = securityConfigurationModel.EnableFlex,
                    EnableGraphs = securityConfigurationModel.EnableGraphs,
                    PasswordMinimumLength = securityConfigurationModel.PasswordMinimumLength,
                    NumberInPassword = securityConfigurationModel.NumberInPassword,
                    StrangeInPassword = securityConfigurationModel.StrangeInPassword,
                    EnablePassword = securityConfigurationModel.EnablePassword,
                    CharacterInPassword = securityConfigurationModel.CharacterInPassword,
                    IsUseSamePassword = securityConfigurationModel.IsUseSamePassword,
                    UnlimitedSessionTime = securityConfigurationModel.UnlimitedSessionTime,
                    AllowEmailPerPeriod = securityConfigurationModel.AllowEmailPerPeriod,
                    PeriodInMinutes = securityConfigurationModel.PeriodInMinutes,
                    IsPreventSpam = securityConfigurationModel.IsPreventSpam,
                };
                // Persisting is left to the inherited AddNew; entity validation failures raised
                // from it land in the first catch below.
                this.AddNew(lstSecurityConfiguration);
            }
            catch (DbEntityValidationException ex)
            {
                //Get the error messages
                string errorMessages = string.Empty;
                // For each entity result that failed validation, builds a header with its type
                // name and tracking state, then appends one line per failing property, so the log
                // shows which properties were rejected and why.
                foreach (DbEntityValidationResult validationError in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationError.Entry.Entity.GetType().Name,
                        validationError.Entry.State);
                    foreach (var error in validationError.ValidationErrors)
                    {
                        // For a property P failing with message M, the appended line reads -
                        // Property: "P", Error: "M".
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // The validation error is logged and then swallowed, and execution falls through
                // to return 0. The caller therefore gets the same result as on success and cannot
                // tell from the return value that the insert failed.
                errorLogHandling.SaveError(string.Empty, "System", "SecurityConfigurationRepository/AddNewSecurityConfiguration", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
            }
            catch (Exception e)
            {
                // Any other exception, such as a database or connection error, propagates to the
                // caller without being logged here.
                throw e;
            }
            // The result carries no information: it is 0 both on success and after a logged
            // validation failure, and the new row's ID is not returned.
            return 0;
        }

        /// <summary>
        /// update Security Configuration
        /// </summary>
        /// <returns>true when the Security Configuration was found and updated</returns>
        public bool UpdateSecurityConfiguration(SecurityConfigurationModel securityConfigurationModel)
        {
            try
            {
                // Looks up the row by ID. FirstOrDefault gives null when no row matches, and the
                // branch below relies on that.
                var lstSecurityConfiguration = dataContext.SecurityConfigurations.FirstOrDefault(sc => sc.SecurityConfigurationID == securityConfigurationModel.SecurityConfigurationID);

                // A missing row is reported as false rather than as an exception, and nothing is
                // written in that case.
                if (lstSecurityConfiguration != null)
                {
                    // This writes back the same ID the row was matched on, so the key stays
                    // unchanged.
                    lstSecurityConfiguration.SecurityConfigurationID = securityConfigurationModel.SecurityConfigurationID;
                    lstSecurityConfiguration.EnableCaptcha = securityConfigurationModel.EnableCaptcha;
                    lstSecurityConfiguration.SessionTimeOut = securityConfigurationModel.SessionTimeOut;
                    lstSecurityConfiguration.lockMinute = securityConfigurationModel.lockMinute;
                    lstSecurityConfiguration.AllowNoOfLoginAttempt = securityConfigurationModel.AllowNoOfLoginAttempt;
                    lstSecurityConfiguration.EnableLockUser = securityConfigurationModel.EnableLockUser;
                    // CreatedAt and CreatedUser are overwritten from the model. The caller must
                    // pass back the values it read, for example through
                    // GetAllSecurityConfiguration, or the original creation data is replaced by
                    // whatever the model holds.
                    lstSecurityConfiguration.CreatedAt = securityConfigurationModel.CreatedAt;
                    lstSecurityConfiguration.CreatedUser = securityConfigurationModel.CreatedUser;
                    // UpdatedAt comes from the server's local clock and ignores any UpdatedAt the
                    // model carries.
                    lstSecurityConfiguration.UpdatedAt = DateTime.Now;
                    lstSecurityConfiguration.UpdatedUser = securityConfigurationModel.UpdatedUser;
                    lstSecurityConfiguration.EnableFlex = securityConfigurationModel.EnableFlex;
                    lstSecurityConfiguration.EnableGraphs = securityConfigurationModel.EnableGraphs;
                    lstSecurityConfiguration.PasswordMinimumLength = securityConfigurationModel.PasswordMinimumLength;
                    lstSecurityConfiguration.NumberInPassword = securityConfigurationModel.NumberInPassword;
                    lstSecurityConfiguration.StrangeInPassword = securityConfigurationModel.StrangeInPassword;
                    lstSecurityConfiguration.EnablePassword = securityConfigurationModel.EnablePassword;
                    lstSecurityConfiguration.CharacterInPassword = securityConfigurationModel.CharacterInPassword;
                    lstSecurityConfiguration.IsUseSamePassword = securityConfigurationModel.IsUseSamePassword;
                    lstSecurityConfiguration.UnlimitedSessionTime = securityConfigurationModel.UnlimitedSessionTime;
                    lstSecurityConfiguration.AllowEmailPerPeriod = securityConfigurationModel.AllowEmailPerPeriod;
                    lstSecurityConfiguration.PeriodInMinutes = securityConfigurationModel.PeriodInMinutes;
                    lstSecurityConfiguration.IsPreventSpam = securityConfigurationModel.IsPreventSpam;
                    // All fields are copied onto the loaded entity before the inherited Update is
                    // called. A field left out of this list keeps its stored value.
                    this.Update(lstSecurityConfiguration);
                    // true means the row was found and Update returned without throwing.
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (DbEntityValidationException ex)
            {
                //Get the error messages
                string errorMessages = string.Empty;
                foreach (DbEntityValidationResult validationError in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationError.Entry.Entity.GetType().Name,
                        validationError.Entry.State);
                    foreach (var error in validationError.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError(string.Empty, "System", "SecurityConfigurationRepository/UpdateSecurityConfiguration", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                // Validation failures end as false, the same value as a missing row, so callers
                // cannot tell the two cases apart by the result; only the log entry holds the
                // details.
                return false;
            }
            catch (Exception e)
            {
                // As in the add method, other exceptions are rethrown without being logged.
                throw e;
            }

        }
    }
}
