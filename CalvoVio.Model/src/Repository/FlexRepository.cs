/*
 * Reads and writes Flex records through an Entity Framework context, and lists which users, groups
 * and roles have permission rows for a given Flex. Single-record lookups and the per-security-key
 * list query the Flexes set and project rows into FlexModel, while the full list and the
 * per-module list run stored procedures and then shape the results in memory. Inserts, updates and
 * deletes build or load a Flex entity and hand it to the inherited AddNew, Update and Delete
 * helpers. The six assignment methods share one shape: select the permission rows for the Flex,
 * keep the entities whose IDs appear there (or do not), union in those joined to a
 * SecuritySettingID 2 row, and sort by name. Read, delete and existence-check methods log any
 * exception through ErrorLogHandling and rethrow it; add and update log only entity validation
 * failures, returning 0 or false.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// dataContext and the AddNew, Update, Delete, GetBy and GetifAny helpers are not declared in
    /// this class and come from the BaseRepository base, typed here to the Flex entity and
    /// CalvoVioDBContext.
    /// </summary>
    public class FlexRepository : BaseRepository<Flex, CalvoVioDBContext>, IFlexRepository
    {
        /// <summary>
        /// Returns the Flex with the given ID as a FlexModel, or null when no row matches. The
        /// filter and projection become one database query, so only the listed columns are read.
        /// SecurityKeyName is not filled here and keeps its default, unlike in GetAllFlex.
        /// </summary>
        public FlexModel GetFlexByFlexID(int flexId)
        {
            FlexModel flexModel;
            try
            {
                // Nothing runs yet; the query executes when FirstOrDefault is called below, still
                // inside the try block, so database errors reach the catch.
                var tflex = dataContext.Flexes.Where(flex => flex.FlexID == flexId).
                    Select(flex => new FlexModel { 
                    FlexID=flex.FlexID,
                    FlexTitle=flex.FlexTitle,
                    IsActive=flex.IsActive,
                    SecurityKeyID=flex.SecurityKeyID, 
                    QueryData=flex.QueryData,
                    CreatedAt = flex.CreatedAt, CreatedUser = flex.CreatedUser, UpdatedAt = flex.UpdatedAt, UpdatedUser = flex.UpdatedUser,
                });
                flexModel = tflex.FirstOrDefault();
                return flexModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLog = new ErrorLogHandling();
                // The log entry records the method path, stack trace and message under the
                // "System" user, and the exception is then rethrown so the caller still sees the
                // failure.
                _errorLog.SaveError("", "System", "FlexRepository/GetFlexByFlexID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Flex By Flex ID");
                throw ex;
            }
        }

   
        /// <summary>
        /// Loads every Flex with its security key name by running the GetAllFlexDetails stored
        /// procedure through the FlexDataWithSecurityNames set. SqlQuery yields an in-memory
        /// sequence, so the projection and the sort by FlexTitle run in .NET after all rows arrive,
        /// not in the database.
        /// </summary>
        public IList<FlexModel> GetAllFlex()
        {
            List<FlexModel> tFlex;
            try
            {
                 tFlex = dataContext.FlexDataWithSecurityNames.SqlQuery("GetAllFlexDetails")
                    .Select(flex => new FlexModel
                    {
                        FlexID = flex.FlexID,
                        FlexTitle = flex.FlexTitle,
                        IsActive = flex.IsActive,
                        SecurityKeyID = flex.SecurityKeyID,
                        QueryData = flex.QueryData,
                        SecurityKeyName = flex.SecurityKeyName,
                        CreatedAt = flex.CreatedAt,
                        CreatedUser = flex.CreatedUser,
                        UpdatedAt = flex.UpdatedAt,
                        UpdatedUser = flex.UpdatedUser,

                    }).OrderBy(f => f.FlexTitle).ToList();
                return tFlex;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLog = new ErrorLogHandling();
                _errorLog.SaveError("", "System", "FlexRepository/GetAllFlex", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Flex");
                throw ex;
            }
        }

        /// <summary>
        /// Creates a Flex from the model, stamps CreatedAt with the local server time and saves it
        /// through AddNew. UpdatedAt is left unset on insert, and FlexID is copied from the model
        /// as given. Returns the entity's FlexID after AddNew, or 0 when Entity Framework
        /// validation rejects the entity.
        /// </summary>
        public int AddNewFlex(FlexModel flexModel)
        {
            Flex flex;
            try
            {
                flex = new Flex();
                flex.FlexID = flexModel.FlexID;
                flex.FlexTitle = flexModel.FlexTitle;
                flex.QueryData = flexModel.QueryData;
                flex.SecurityKeyID=flexModel.SecurityKeyID;
                flex.IsActive = flexModel.IsActive;
                flex.CreatedUser = flexModel.CreatedUser;
                flex.UpdatedUser = flexModel.UpdatedUser;
                flex.CreatedAt = DateTime.Now;
                AddNew(flex);
                return flex.FlexID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // Builds a readable message: a header naming the entity type and its state, then
                // one line per failing property, in the form - Property: "Name", Error: "message".
                string err = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    err = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        err += System.Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling _errorLog = new ErrorLogHandling();
                _errorLog.SaveError("", "System", "FlexRepository/AddNewFlex", ex.StackTrace.ToString(), ex.Message.ToString(), err);
                // Returning 0 instead of throwing means a caller must test for 0 to detect a
                // rejected insert; the validation text exists only in the error log.
                return 0;
            }
            catch (Exception ex)
            {
                // Any exception other than a validation failure reaches the caller without being
                // logged here.
                throw ex;
            }
        }

        /// <summary>
        /// Loads the Flex with the model's FlexID, overwrites its editable fields and the update
        /// audit fields, and saves through Update. CreatedAt and CreatedUser are not touched, so
        /// the original creation stamp survives edits. Returns true after Update, or false when
        /// validation fails.
        /// </summary>
        public bool UpdateFlex(FlexModel flexModel)
        {
            Flex flex;
            try
            {
                 // No AsNoTracking is used, so the entity comes back tracked by dataContext and
                 // the assignments below are seen by change tracking before Update is called.
                 flex = dataContext.Flexes.FirstOrDefault(flexobj => flexobj.FlexID == flexModel.FlexID);
                         flex.FlexID=flexModel.FlexID;
                        flex.FlexTitle=flexModel.FlexTitle;
                        flex.QueryData=flexModel.QueryData;
                        flex.SecurityKeyID=flexModel.SecurityKeyID;
                        flex.IsActive=flexModel.IsActive;
                        flex.UpdatedUser = flexModel.UpdatedUser;
                        // Local server time, the same clock AddNewFlex uses for CreatedAt.
                        flex.UpdatedAt = DateTime.Now;
                    Update(flex);
                    return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                string err = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    err = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        err += System.Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling _errorLog = new ErrorLogHandling();
                _errorLog.SaveError("", "System", "FlexRepository/UpdateFlex", ex.StackTrace.ToString(), ex.Message.ToString(), err);
                // false signals a validation failure; the reason is only in the error log.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Deletes the Flex with the given ID when GetBy finds it and returns true; when no row
        /// matches it deletes nothing and returns false.
        /// </summary>
        public bool DeleteFlex(int flexId)
        {
            Flex myflexObj;
            try
            {
                myflexObj = GetBy(f => f.FlexID == flexId);
                if (myflexObj != null)
                {
                    Delete(myflexObj);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLog = new ErrorLogHandling();
                _errorLog.SaveError("", "System", "FlexRepository/DeleteFlex", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Flex");
                throw ex;

            }
        }

        /// <summary>
        /// Answers whether a different Flex already uses the title, so a record being edited does
        /// not clash with itself. Example: flexId 5 and title "Sales" gives true if Flex 8 is
        /// titled "Sales", and false if only Flex 5 is. An ID no row has, such as 0, checks the
        /// title against every Flex.
        /// </summary>
        public bool IsFlexExists(int flexId, string flexTitle)
        {
            try
            {
                var isFlexExists = this.GetifAny(f => f.FlexID != flexId && f.FlexTitle == flexTitle);
                return isFlexExists;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLog = new ErrorLogHandling();
                _errorLog.SaveError("", "System", "FlexRepository/IsFlexExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Flex Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Returns active Flexes for one security key, sorted by title. The filter, projection and
        /// OrderBy stay an IQueryable until ToList, so sorting is part of the database query. Rows
        /// with IsActive false are never returned.
        /// </summary>
        public IList<FlexModel> GetAllFlexBySecurityId(int securityId)
        {
            List<FlexModel> tFlex;
            try
            {
                var tflex = dataContext.Flexes.Where(flex => flex.SecurityKeyID == securityId && flex.IsActive == true).
                    Select(flex => new FlexModel
                    {
                        FlexID = flex.FlexID,
                        FlexTitle = flex.FlexTitle,
                        IsActive = flex.IsActive,
                        SecurityKeyID = flex.SecurityKeyID,
                        QueryData = flex.QueryData,
                        CreatedAt = flex.CreatedAt,
                        CreatedUser = flex.CreatedUser,
                        UpdatedAt = flex.UpdatedAt,
                        UpdatedUser = flex.UpdatedUser
                    });

                tFlex = tflex.OrderBy(f => f.FlexTitle).ToList();
                return tFlex;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLog = new ErrorLogHandling();
                _errorLog.SaveError("", "System", "FlexRepository/GetAllFlexBySecurityId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Flex By Security Id");
                throw ex;
            }
        }

        /// <summary>
        /// Lists users with any permission row for the Flex, merged with users joined to a
        /// SecuritySettingID 2 row on it, ordered by DisplayName. Each UserModel carries the hashed
        /// password, salt and activation code as well as profile fields.
        /// </summary>
        public IList<UserModel> GetUserAssignToFlex(int flexID)
        {
            List<UserModel> tUser;
            try
            {
                // flexPermissions stays an IQueryable, so the Contains below becomes a subquery on
                // FlexPermissions inside the same SQL statement rather than a list of IDs sent
                // from memory.
                var flexPermissions = dataContext.FlexPermissions.Where(flexPermission => flexPermission.FlexID == flexID).Select(flexPermission => flexPermission.UserID);

                var userModels = dataContext.Users.Where(users => flexPermissions.Contains(users.UserID)).Select(users => new UserModel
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
                });

                // This join adds every user that has a permission row with SecuritySettingID 2 on
                // this query.
                var list1 = dataContext.Users.Join(dataContext.FlexPermissions, users => users.UserID, fp => fp.UserID, (users, fp) => new { users, fp }).Where(f => f.fp.SecuritySettingID == 2 && f.fp.FlexID == flexID).Select(h => new UserModel
                {
                    UserID = h.users.UserID,
                    UserName = h.users.UserName,
                    HashedPassword = h.users.HashedPassword,
                    PasswordSaltKey = h.users.PasswordSaltKey,
                    CreatedAt = h.users.CreatedAt,
                    UpdatedAt = h.users.UpdatedAt,
                    EmailAddress = h.users.EmailAddress,
                    DisplayName = h.users.DisplayName,
                    PasswordResetRequired = h.users.PasswordResetRequired,
                    isActive = h.users.isActive,
                    PreferLanguage = h.users.PreferLanguage,
                    ActivationDate = h.users.ActivationDate,
                    ActivationCode = h.users.ActivationCode,
                    IsDimensionUser = h.users.IsDimensionUser
                });

                // Union of two IQueryables is sent as SQL UNION, which drops rows identical in
                // every projected column, so a user found by both queries, or joined to several
                // SecuritySettingID 2 rows, appears once.
                var tUsers = userModels.Union(list1);

                // ToList runs the combined query; users with equal DisplayName come back in
                // whatever order the database gives.
                tUser = tUsers.OrderBy(u => u.DisplayName).ToList();
                return tUser;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLog = new ErrorLogHandling();
                _errorLog.SaveError("", "System", "FlexRepository/GetUserAssignToFlex", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Assign To Flex ");
                throw ex;
            }
        }

        /// <summary>
        /// Lists users with no permission row for the Flex, then unions back those joined to a
        /// SecuritySettingID 2 row on it, ordered by DisplayName. Example: user 7 has a
        /// SecuritySettingID 2 row on Flex 10; the negated Contains drops user 7, list1 returns it,
        /// so user 7 is in this list and in GetUserAssignToFlex for Flex 10.
        /// </summary>
        public IList<UserModel> GetUserNotAssignToFlex(int flexID)
        {
            List<UserModel> tUser;
            try
            {
                var flexPermissions = dataContext.FlexPermissions.Where(flexPermission => flexPermission.FlexID == flexID).Select(flexPermission => flexPermission.UserID);

                // A user with no permission rows at all passes the negated Contains, as does any
                // user whose rows all belong to other Flexes.
                var userModels = dataContext.Users.Where(users => !flexPermissions.Contains(users.UserID)).Select(users => new UserModel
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
                });

                // As in the assigned list, users with a SecuritySettingID 2 row on this query are
                // added back in.
                var list1 = dataContext.Users.Join(dataContext.FlexPermissions, users => users.UserID, cp => cp.UserID, (users, cp) => new { users, cp }).Where(f => f.cp.SecuritySettingID == 2 && f.cp.FlexID == flexID).Select(h => new UserModel
                {
                    UserID = h.users.UserID,
                    UserName = h.users.UserName,
                    HashedPassword = h.users.HashedPassword,
                    PasswordSaltKey = h.users.PasswordSaltKey,
                    CreatedAt = h.users.CreatedAt,
                    UpdatedAt = h.users.UpdatedAt,
                    EmailAddress = h.users.EmailAddress,
                    DisplayName = h.users.DisplayName,
                    PasswordResetRequired = h.users.PasswordResetRequired,
                    isActive = h.users.isActive,
                    PreferLanguage = h.users.PreferLanguage,
                    ActivationDate = h.users.ActivationDate,
                    ActivationCode = h.users.ActivationCode,
                    IsDimensionUser = h.users.IsDimensionUser
                });

                // Every user in list1 was excluded above, so here the union adds rows rather than
                // merging duplicates between the two sides.
                var tUsers = userModels.Union(list1);

                tUser = tUsers.OrderBy(u => u.DisplayName).ToList();
                return tUser;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLog = new ErrorLogHandling();
                _errorLog.SaveError("", "System", "FlexRepository/GetUserNotAssignToFlex", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Not Assign To Flex ");
                throw ex;
            }
        }

        /// <summary>
        /// Lists groups with a permission row for the Flex plus groups joined to a
        /// SecuritySettingID 2 row on it, ordered by GroupName.
        /// </summary>
        public IList<GroupModel> GetGroupAssignToFlex(int flexID)
        {
            List<GroupModel> tGroup;
            try
            {
                // Unlike the user methods, ToList runs this query at once and brings the GroupIDs
                // into memory; the Contains below then becomes a list of those values inside the
                // group query.
                var flexPermissions = dataContext.FlexPermissions.Where(flexPermission => flexPermission.FlexID == flexID).Select(flexPermission => flexPermission.GroupID).ToList();

                var groupModels = dataContext.Groups.Where(groups => flexPermissions.Contains(groups.GroupID)).Select(groups => new GroupModel
                {
                    GroupID = groups.GroupID,
                    GroupName = groups.GroupName,
                    CreatedUser = groups.CreatedUser,
                    UpdatedUser = groups.UpdatedUser,
                    CreatedAt = groups.CreatedAt,
                    UpdatedAt = groups.UpdatedAt
                });

                // Every group with a permission row for this query whose SecuritySettingID is 2
                // is added.
                var list1 = dataContext.Groups.Join(dataContext.FlexPermissions, groups => groups.GroupID, rp => rp.GroupID, (groups, rp) => new { groups, rp }).Where(f => f.rp.SecuritySettingID == 2 && f.rp.FlexID == flexID).Select(h => new GroupModel
                {
                    GroupID = h.groups.GroupID,
                    GroupName = h.groups.GroupName,
                    CreatedUser = h.groups.CreatedUser,
                    UpdatedUser = h.groups.UpdatedUser,
                    CreatedAt = h.groups.CreatedAt,
                    UpdatedAt = h.groups.UpdatedAt
                });

                // The SQL UNION removes duplicate group rows, including a group joined to several
                // SecuritySettingID 2 rows for the same Flex.
                var tGroups = groupModels.Union(list1);

                tGroup = tGroups.OrderBy(g => g.GroupName).ToList();
                return tGroup;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLog = new ErrorLogHandling();
                _errorLog.SaveError("", "System", "FlexRepository/GetGroupAssignToFlex", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Group Assign To Flex ");
                throw ex;
            }
        }

        /// <summary>
        /// Lists groups with no permission row for the Flex, restoring those joined to a
        /// SecuritySettingID 2 row on it, ordered by GroupName.
        /// </summary>
        public IList<GroupModel> GetGroupNotAssignToFlex(int flexID)
        {
            List<GroupModel> tGroup;
            try
            {
                // When the Flex has no permission rows this list is empty and every group passes
                // the negated Contains below.
                var flexPermissions = dataContext.FlexPermissions.Where(flexPermission => flexPermission.FlexID == flexID).Select(flexPermission => flexPermission.GroupID).ToList();

                var groupModels = dataContext.Groups.Where(groups => !flexPermissions.Contains(groups.GroupID)).Select(groups => new GroupModel
                {
                    GroupID = groups.GroupID,
                    GroupName = groups.GroupName,
                    CreatedUser = groups.CreatedUser,
                    UpdatedUser = groups.UpdatedUser,
                    CreatedAt = groups.CreatedAt,
                    UpdatedAt = groups.UpdatedAt
                });

                // This join returns exactly the groups the negated Contains left out because of a
                // SecuritySettingID 2 row, so they reappear in the result.
                var list1 = dataContext.Groups.Join(dataContext.FlexPermissions, groups => groups.GroupID, rp => rp.GroupID, (groups, rp) => new { groups, rp }).Where(f => f.rp.SecuritySettingID == 2 && f.rp.FlexID == flexID).Select(h => new GroupModel
                {
                    GroupID = h.groups.GroupID,
                    GroupName = h.groups.GroupName,
                    CreatedUser = h.groups.CreatedUser,
                    UpdatedUser = h.groups.UpdatedUser,
                    CreatedAt = h.groups.CreatedAt,
                    UpdatedAt = h.groups.UpdatedAt
                });

                // UNION also collapses a group that the join returns once per matching permission
                // row.
                var tGroups = groupModels.Union(list1);

                tGroup = tGroups.OrderBy(g => g.GroupName).ToList();
                return tGroup;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLog = new ErrorLogHandling();
                _errorLog.SaveError("", "System", "FlexRepository/GetGroupNotAssignToFlex", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Group Not Assign To Flex ");
                throw ex;
            }
        }

        /// <summary>
        /// Lists roles with a permission row for the Flex plus roles joined to a SecuritySettingID
        /// 2 row on it, ordered by RoleName.
        /// </summary>
        public IList<RoleModel> GetRoleAssignToFlex(int flexID)
        {
            List<RoleModel> tRole;
            try
            {
                // RoleIDs are loaded into memory here, so the Contains below is evaluated against
                // this fixed list in the role query.
                var flexPermissions = dataContext.FlexPermissions.Where(flexPermission => flexPermission.FlexID == flexID).Select(flexPermission => flexPermission.RoleID).ToList();

                var roles = dataContext.Roles.Where(role => flexPermissions.Contains(role.RoleID)).Select(role => new RoleModel
                {
                    RoleID = role.RoleID,
                    RoleName = role.RoleName,
                    CreatedUser = role.CreatedUser,
                    UpdatedUser = role.UpdatedUser,
                    CreatedAt = role.CreatedAt,
                    UpdatedAt = role.UpdatedAt
                });

                // Roles with a permission row whose SecuritySettingID is 2 on this query are
                // added.
                var list1 = dataContext.Roles.Join(dataContext.FlexPermissions, role => role.RoleID, rp => rp.RoleID, (role, rp) => new { role, rp }).Where(f => f.rp.SecuritySettingID == 2 && f.rp.FlexID == flexID).Select(h => new RoleModel
                {
                    RoleID = h.role.RoleID,
                    RoleName = h.role.RoleName,
                    CreatedUser = h.role.CreatedUser,
                    UpdatedUser = h.role.UpdatedUser,
                    CreatedAt = h.role.CreatedAt,
                    UpdatedAt = h.role.UpdatedAt
                });

                // SQL UNION returns each role row once even if both queries or several permission
                // rows produce it.
                var tRoles = roles.Union(list1);

                tRole = tRoles.OrderBy(r => r.RoleName).ToList();
                return tRole;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLog = new ErrorLogHandling();
                _errorLog.SaveError("", "System", "FlexRepository/GetRoleAssignToFlex", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Role Assign To Flex ");
                throw ex;
            }
        }

        /// <summary>
        /// Lists roles with no permission row for the Flex, restoring those joined to a
        /// SecuritySettingID 2 row on it, ordered by RoleName.
        /// </summary>
        public IList<RoleModel> GetRoleNotAssignToFlex(int flexID)
        {
            List<RoleModel> tRole;
            try
            {
                // With no permission rows for the Flex, the list is empty and every role is kept
                // by the negated Contains below.
                var flexPermissions = dataContext.FlexPermissions.Where(flexPermission => flexPermission.FlexID == flexID).Select(flexPermission => flexPermission.RoleID).ToList();

                var roles = dataContext.Roles.Where(role => !flexPermissions.Contains(role.RoleID)).Select(role => new RoleModel
                {
                    RoleID = role.RoleID,
                    RoleName = role.RoleName,
                    CreatedUser = role.CreatedUser,
                    UpdatedUser = role.UpdatedUser,
                    CreatedAt = role.CreatedAt,
                    UpdatedAt = role.UpdatedAt
                });

                // These roles were all dropped by the negated Contains above, so the union puts
                // them back into the unassigned list.
                var list1 = dataContext.Roles.Join(dataContext.FlexPermissions, role => role.RoleID, rp => rp.RoleID, (role, rp) => new { role, rp }).Where(f => f.rp.SecuritySettingID == 2 && f.rp.FlexID == flexID).Select(h => new RoleModel
                {
                    RoleID = h.role.RoleID,
                    RoleName = h.role.RoleName,
                    CreatedUser = h.role.CreatedUser,
                    UpdatedUser = h.role.UpdatedUser,
                    CreatedAt = h.role.CreatedAt,
                    UpdatedAt = h.role.UpdatedAt
                });

                var tRoles = roles.Union(list1);

                tRole = tRoles.OrderBy(r => r.RoleName).ToList();
                return tRole;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLog = new ErrorLogHandling();
                _errorLog.SaveError("", "System", "FlexRepository/GetRoleNotAssignToFlex", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Role Not Assign To Flex ");
                throw ex;
            }
        }

        /// <summary>
        /// Runs the GetAllFlexBySecurityKeyID stored procedure for the session's current user and
        /// the given module ID, drops rows whose FlexPermissionId is 2 or 5, and returns the rest
        /// sorted by title. Only ID, title, query, active flag and security key are filled; audit
        /// fields keep their defaults.
        /// </summary>
        public IList<FlexModel> GetAllFlexById(int moduleId) 
        {
            List<FlexModel> FlexObject;
            try
            {
                // @p0 and @p1 bind in order to SessionHelper.UserID and moduleId, so the result
                // depends on the session at call time. The Where and Select run in memory on the
                // procedure's rows; rows with FlexPermissionId 1, 2 and 5 leave one. No Distinct
                // is applied, so a Flex returned in several kept rows appears once per row.
                var tFlex = dataContext.GetFlexPermissions.SqlQuery("GetAllFlexBySecurityKeyID @p0,@p1", SessionHelper.UserID, moduleId).Where(log => log.FlexPermissionId != 2 && log.FlexPermissionId != 5).Select(log => new FlexModel
                {
                    FlexID = log.FlexID,
                    FlexTitle = log.FlexTitle,
                    QueryData = log.QueryData,
                    IsActive = log.IsActive,
                    SecurityKeyID = log.SecurityKeyID
                });

                // OrderBy here sorts the in-memory sequence with the default string comparer
                // before ToList copies it.
                FlexObject = tFlex.OrderBy(f => f.FlexTitle).ToList();
                return FlexObject;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _errorLog = new ErrorLogHandling();
                _errorLog.SaveError("", "System", "FlexChartRepository/GetAllFlexById", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Flex By Id");
                throw ex;
            }
        }
    }
}
