/*
 * Reads, inserts and updates portal settings rows through an Entity Framework context, converting
 * between SynergyPortalSetting entities and SynergyPortalSettingModel objects. The read projects
 * every row in one query and uses a subquery to look up the name of the role whose id is stored in
 * MentorRoles. The add and update methods copy model fields onto an entity and trim trailing
 * commas from MentorDimensions, then pass the entity to the base AddNew or Update. The mentor-list
 * methods resolve the role named "Mentor" to its id, run a stored procedure with it and keep only
 * the id and display name of each user, sorted by name. Reads log any failure and rethrow it;
 * writes log only validation failures, which add rethrows and update reports as false.
 */
#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Transactions;
using System.Linq.Expressions;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;

#endregion

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Relies on dataContext, AddNew and Update, which are not declared here and come from its base
    /// class.
    /// </summary>
    public class SynergyPortalSettingRepository : BaseRepository<SynergyPortalSetting, CalvoVioDBContext>, ISynergyPortalSettingRepository
    {
        #region Methods

        public IList<SynergyPortalSettingModel> GetAllSynergyPortalSetting()
        {
            
            try
            {                
                // Entity Framework translates this expression to SQL, so the MentorRoleName lookup
                // runs inside the same query for each row. When no role id equals MentorRoles,
                // FirstOrDefault leaves the name null.
                Expression<Func<SynergyPortalSetting, SynergyPortalSettingModel>> expression = synergyportalsetting => new SynergyPortalSettingModel
                {
                    SynergyPortalSettingID = synergyportalsetting.SynergyPortalSettingID,
                    UNCPath = synergyportalsetting.UNCPath,
                    CreatedAt = synergyportalsetting.CreatedAt,
                    UpdatedAt = synergyportalsetting.UpdatedAt,
                    CreatedUser = synergyportalsetting.CreatedUser,
                    UpdatedUser = synergyportalsetting.UpdatedUser,
                    LogoPath = synergyportalsetting.LogoPath,
                    LogoUNCPath = synergyportalsetting.LogoUNCPath,
                    AllowUserWizardDimension=synergyportalsetting.AllowUserWizardDimension,
                    AllowUserWizardGroup=synergyportalsetting.AllowUserWizardGroup,
                    AllowUserWizardRole=synergyportalsetting.AllowUserWizardRole,
                    MentorRoles=synergyportalsetting.MentorRoles,
                    MentorDimensions=synergyportalsetting.MentorDimensions,
                    StatusId = synergyportalsetting.StatusId,
                    DateValidTill = synergyportalsetting.DateValidTill,
                    ExpertStatusId = synergyportalsetting.ExpertStatusId,
                    MentorRoleName = ((from r in dataContext.Roles
                                       where r.RoleID == synergyportalsetting.MentorRoles
                                       select r.RoleName).FirstOrDefault()),
                };
                // There is no filter, so every settings row is returned; an empty table gives an
                // empty list.
                IList<SynergyPortalSettingModel> _synergyportalsettingModels = dataContext.SynergyPortalSettings.Select(expression).ToList();
                
                return _synergyportalsettingModels;
            }

            catch (Exception ex)
            {
                //Handling Exception   
                ErrorLogHandling _error = new ErrorLogHandling();
                // The logged entry carries an empty first argument, "System" as the acting user,
                // the stack trace and the message, and then the exception goes on to the caller.
                _error.SaveError("", "System", "SynergyPortalSettingRepository/GetAllSynergyPortalSetting", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Synergy Portal Setting");
                throw ex;
            }
        }

        public int AddNewSynergyPortalSetting(SynergyPortalSettingModel synergyportalsettingModel)
        {

            try
            {              
                // CreatedAt is stamped with the server's local time instead of the model's value,
                // and UpdatedAt and UpdatedUser stay unset on insert.
                SynergyPortalSetting synergysetting = new SynergyPortalSetting();
                synergysetting.SynergyPortalSettingID = synergyportalsettingModel.SynergyPortalSettingID;
                synergysetting.UNCPath = synergyportalsettingModel.UNCPath;
                synergysetting.CreatedAt = DateTime.Now;
                synergysetting.CreatedUser = synergyportalsettingModel.CreatedUser;                
                synergysetting.LogoUNCPath = synergyportalsettingModel.LogoUNCPath;
                synergysetting.LogoPath = synergyportalsettingModel.LogoPath;
                synergysetting.AllowUserWizardRole = synergyportalsettingModel.AllowUserWizardRole;
                synergysetting.AllowUserWizardGroup = synergyportalsettingModel.AllowUserWizardGroup;
                synergysetting.AllowUserWizardDimension=synergyportalsettingModel.AllowUserWizardDimension;
                synergysetting.MentorRoles = synergyportalsettingModel.MentorRoles;
                synergysetting.ExpertStatusId = synergyportalsettingModel.ExpertStatusId;
                // A non-empty value loses every trailing comma, so "3,7," is stored as "3,7". A
                // value of only commas, such as ",,", becomes an empty string, not null. Null or
                // "" is stored as null.
                if (synergyportalsettingModel.MentorDimensions != null && synergyportalsettingModel.MentorDimensions != "")
                {
                    synergysetting.MentorDimensions = synergyportalsettingModel.MentorDimensions.TrimEnd(',');
                }
                else
                {
                    synergysetting.MentorDimensions = null;
                }
                synergysetting.StatusId = synergyportalsettingModel.StatusId;
                synergysetting.DateValidTill = synergyportalsettingModel.DateValidTill;
                // The catch below expects Entity Framework validation failures to come out of this
                // call.
                this.AddNew(synergysetting);
                
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds one readable text from the validation results to store in the error log.
                string properties="";
                foreach (System.Data.Entity.Validation.DbEntityValidationResult validationError in dbEx.EntityValidationErrors)
                {
                    // Each entity's header replaces the text built so far, so when several
                    // entities fail, the log keeps the header and errors of the last one only.
                    properties = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                                       validationError.Entry.Entity.GetType().Name, validationError.Entry.State);
                    foreach (var ve in validationError.ValidationErrors)
                    {
                        // Adds one line per failed property, for example: - Property: "UNCPath",
                        // Error: "message".
                        properties = properties + System.Environment.NewLine +
                                                          string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                                        ve.PropertyName, ve.ErrorMessage);

                    }
                }
                //Error Handling code      
                ErrorLogHandling _error = new ErrorLogHandling();
                _error.SaveError("", "System", "SynergyPortalSettingRepository/AddNewSynergyPortalSetting", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), properties);
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation failures reach the caller without being logged.
                throw ex;
            }
            // The return is always 0 when the insert succeeds; a validation failure is rethrown
            // after logging, and the new SynergyPortalSettingID is not returned.
            return 0;
        }

        public bool UpdateSynergyPortalSetting(SynergyPortalSettingModel synergyportalsettingModel)
        {
            try
            {               
                // The row is found by the model's id. When none matches, FirstOrDefault returns
                // null, the next assignment throws, and the general catch rethrows instead of
                // returning false.
                SynergyPortalSetting synergysetting = dataContext.SynergyPortalSettings.Where(sps => sps.SynergyPortalSettingID == synergyportalsettingModel.SynergyPortalSettingID).FirstOrDefault();
                synergysetting.SynergyPortalSettingID = synergyportalsettingModel.SynergyPortalSettingID;
                synergysetting.UNCPath = synergyportalsettingModel.UNCPath;
                // CreatedAt and CreatedUser are overwritten from the model, so a caller must send
                // back the stored values or the creation record changes.
                synergysetting.CreatedAt = synergyportalsettingModel.CreatedAt;
                synergysetting.CreatedUser = synergyportalsettingModel.CreatedUser;
                // Only the update stamp uses the server clock. The rest of the row takes the
                // caller's values.
                synergysetting.UpdatedAt = DateTime.Now;
                synergysetting.UpdatedUser = synergyportalsettingModel.UpdatedUser;
                synergysetting.LogoUNCPath = synergyportalsettingModel.LogoUNCPath;
                synergysetting.LogoPath = synergyportalsettingModel.LogoPath;
                synergysetting.AllowUserWizardDimension=synergyportalsettingModel.AllowUserWizardDimension;
                synergysetting.AllowUserWizardGroup=synergyportalsettingModel.AllowUserWizardGroup;
                synergysetting.AllowUserWizardRole=synergyportalsettingModel.AllowUserWizardRole;
                synergysetting.MentorRoles = synergyportalsettingModel.MentorRoles;
                synergysetting.ExpertStatusId = synergyportalsettingModel.ExpertStatusId;
                if (synergyportalsettingModel.MentorDimensions != null && synergyportalsettingModel.MentorDimensions != "")
                {
                    synergysetting.MentorDimensions = synergyportalsettingModel.MentorDimensions.TrimEnd(',');
                }
                else
                {
                    synergysetting.MentorDimensions = null;
                }
                synergysetting.StatusId = synergyportalsettingModel.StatusId;
                synergysetting.DateValidTill = synergyportalsettingModel.DateValidTill;
                // This is where validation failures, if any, are expected to come from.
                this.Update(synergysetting);                
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string properties = "";
                foreach (System.Data.Entity.Validation.DbEntityValidationResult validationError in dbEx.EntityValidationErrors)
                {
                    // As in the add method, only the last failing entity's header and errors
                    // survive in the logged text.
                    properties = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                                       validationError.Entry.Entity.GetType().Name, validationError.Entry.State);
                    foreach (var ve in validationError.ValidationErrors)
                    {
                        properties = properties + System.Environment.NewLine +
                                                          string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                                        ve.PropertyName, ve.ErrorMessage);

                    }
                }
                //Error Handling code      
                ErrorLogHandling _error = new ErrorLogHandling();
                _error.SaveError("", "System", "SynergyPortalSettingRepository/UpdateSynergyPortalSetting", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), properties);
                // A validation failure is logged and turned into false. The method returns true
                // only when Update completes without throwing.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// The parameter is not read. For groups, then roles, then dimensions, the method loads
        /// every row and passes the full list back to that repository's UpdateAllow method. Nothing
        /// is caught, so a failure in one step stops the later steps and reaches the caller. True
        /// is returned once all three finish.
        /// </summary>
        public bool UpdateSynergySecuSetting(SynergyPortalSettingModel synergysecuritysettingModel)
        {
            IGroupRepository _GroupRepository = new GroupRepository();
            IList<GroupModel> _GroupModel = _GroupRepository.GetAllGroup();
            _GroupRepository.UpdateAllowGroup(_GroupModel);

            IRoleRepository _RoleRepository = new RoleRepository();
            IList<RoleModel> _RoleModel = _RoleRepository.GetAllRole();
            _RoleRepository.UpdateAllowRole(_RoleModel);

            IDimensionRepository _DimensionRepository = new DimensionRepository();
            IList<DimensionModel> _DimensionModel = _DimensionRepository.GetAllDimensions();
            _DimensionRepository.UpdateAllowDimension(_DimensionModel);

            return true;
        }

        public IList<UserModel> GetAllMentorList()
        {
            try
            {
                // The role name must match "Mentor" as the database compares it. If no such role
                // exists, FirstOrDefault gives 0, and the procedure still runs with 0.
                int RoleId = ((from r in dataContext.Roles
                               where r.RoleName == "Mentor"
                               select r.RoleID).FirstOrDefault());
                // SqlQuery binds RoleId to @p0, and the procedure's columns must map onto the User
                // entity. The result is not a LINQ query against the database, so the projection
                // and the sort by DisplayName run in memory. Only UserID and DisplayName are
                // filled in each UserModel.
                IList<UserModel> _MentorlistModel = dataContext.Users.SqlQuery("dbo.GetALLMentorRoleList @p0", RoleId).Select(user => new UserModel
                {
                    UserID = user.UserID,
                    DisplayName = user.DisplayName,
                    
                }).OrderBy(u => u.DisplayName).ToList();
                return _MentorlistModel;
            }
            catch (Exception ex)
            {
                //Handling Exception   
                ErrorLogHandling _error = new ErrorLogHandling();
                _error.SaveError("", "System", "SynergyPortalSettingRepository/GetAllMentorList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Mentor List");
                throw ex;
            }
        }

        public IList<UserModel> GetAllMentorDimensionList()
        {
            try
            {
                int RoleId = ((from r in dataContext.Roles
                               where r.RoleName == "Mentor"
                               select r.RoleID).FirstOrDefault());
                // The values bind in order: the signed-in user's id from SessionHelper to @p0,
                // then the mentor role id to @p1. They must follow the procedure's parameter
                // order.
                IList<UserModel> _MentorlistModel = dataContext.Users.SqlQuery("dbo.GetAllMentorDimensions @p0,@p1",
                    SessionHelper.UserID, RoleId).Select(user => new UserModel
                {
                    UserID = user.UserID,
                    DisplayName = user.DisplayName,

                }).OrderBy(u => u.DisplayName).ToList();
                return _MentorlistModel;
            }
            catch (Exception ex)
            {
                //Handling Exception   
                ErrorLogHandling _error = new ErrorLogHandling();
                // This logs the same source label and message text as GetAllMentorList, so entries
                // from the two methods look the same in the error log.
                _error.SaveError("", "System", "SynergyPortalSettingRepository/GetAllMentorList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Mentor List");
                throw ex;
            }
        }

        #endregion
    }
}
