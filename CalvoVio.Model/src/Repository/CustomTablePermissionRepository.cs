/*
 * Stores and reads the rows that link a custom table to a user, a group or a role, each row
 * carrying a SecuritySettingID. AddCustomTablePermission either updates the SecuritySettingID of a
 * matching row or inserts a new one. Each delete method removes one row for an ID and table pair.
 * The query methods split users, groups and roles into those with a row for a table and those
 * without. All work goes through the inherited dataContext and the base-class Update, AddNew and
 * Delete. Most failures are logged through ErrorLogHandling and then rethrown to the caller.
 */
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
    /// The CustomTable Permission Repository Class is for creating CustomTable Permission to Users/Groups/Roles 
    /// </summary>
    public class CustomTablePermissionRepository : BaseRepository<CustomTablePermission, CalvoVio.DAL.CalvoVioDBContext>, ICustomTablePermissionRepository
    {
        #region [CustomTable Assignment]
        /// <summary>
        /// Adding the CustomTable Permission to Users,Groups and Roles by setting property object
        /// </summary>
        /// <param name="customTablePermissionModel">Property object of CustomTablePermission</param>
        /// <returns></returns>
        public bool AddCustomTablePermission(CustomTablePermissionModel customTablePermissionModel)
        {
            // The method returns true or throws: every path that does not throw sets result to
            // true before the return.
            bool result = false;
            // Only DbEntityValidationException is logged here; any other exception passes to the
            // second catch and is rethrown without a log entry.
            try
            {

                // Three separate queries run, each resolved at once by FirstOrDefault, before any
                // branch is chosen. When the model leaves an ID null, its lookup can still match a
                // row whose column is also null, so each branch below also tests the model's own
                // ID before updating. The branches are tried in order user, group, role. For
                // example, a model with UserID 3 and GroupID 7, where a row for user 3 already
                // exists, updates only that user row, and the group row is left as it is.
                var existinguserpermission = dataContext.CustomTablePermissions.Where(dp => dp.CustomTableID == customTablePermissionModel.CustomTableID && dp.UserID == customTablePermissionModel.UserID).FirstOrDefault();
                var existinggrouppermission = dataContext.CustomTablePermissions.Where(dp => dp.CustomTableID == customTablePermissionModel.CustomTableID && dp.GroupID == customTablePermissionModel.GroupID).FirstOrDefault();
                var existingrolepermission = dataContext.CustomTablePermissions.Where(dp => dp.CustomTableID == customTablePermissionModel.CustomTableID && dp.RoleID == customTablePermissionModel.RoleID).FirstOrDefault();

                //Allow User Role and Group
                if (existinguserpermission != null && customTablePermissionModel.UserID != null)
                {
                    // An existing row takes the model's SecuritySettingID, as a new row does.
                    existinguserpermission.SecuritySettingID = customTablePermissionModel.SecuritySettingID;
                    // Update is given the tracked entity with only SecuritySettingID changed; its
                    // CustomTableID and its user, group and role IDs stay as they were.
                    Update(existinguserpermission);
                }
                else if (existinggrouppermission != null && customTablePermissionModel.GroupID != null)
                {
                    // Reached only when no user row matched or the model has no UserID.
                    existinggrouppermission.SecuritySettingID = customTablePermissionModel.SecuritySettingID;
                    Update(existinggrouppermission);
                }
                else if (existingrolepermission != null && customTablePermissionModel.RoleID != null)
                {
                    // Reached only when neither the user nor the group branch applied.
                    existingrolepermission.SecuritySettingID = customTablePermissionModel.SecuritySettingID;
                    Update(existingrolepermission);
                }
                else
                {

                    // Insert path, taken when no matching row with a non-null model ID exists. All
                    // three IDs are copied exactly as given. A model with only RoleID 4 therefore
                    // gives a row with RoleID 4 and null UserID and GroupID.
                    CustomTablePermission customTablepermission = new CustomTablePermission();
                    customTablepermission.CustomTableID = customTablePermissionModel.CustomTableID;
                    customTablepermission.SecuritySettingID = customTablePermissionModel.SecuritySettingID;
                    customTablepermission.UserID = customTablePermissionModel.UserID;
                    customTablepermission.GroupID = customTablePermissionModel.GroupID;
                    customTablepermission.RoleID = customTablePermissionModel.RoleID;
                    // CreatedAt and UpdatedAt come from two separate DateTime.Now reads in local
                    // time, so they can differ by a few ticks.
                    customTablepermission.CreatedAt = DateTime.Now;
                    customTablepermission.UpdatedAt = DateTime.Now;
                    // AddNew receives the fully populated entity. No field is set after this call.
                    AddNew(customTablepermission);

                }

                result = true;
            }
            catch (DbEntityValidationException dbEx)
            {
                // Builds the detail text for the log. errmsg is reassigned at the start of each
                // failing entity, so the logged text holds the header and property errors of the
                // last entity in EntityValidationErrors.
                string errmsg = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors) { errmsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State); foreach (var validationError in validationErrors.ValidationErrors) { errmsg = errmsg + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage); } }
                ErrorLogHandling elog = new ErrorLogHandling();
                // The detail argument is the validation text built above, not the exception
                // message, which is passed separately.
                elog.SaveError("", "System", "CustomTablePermissionRepository/AddCustomTablePermission", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errmsg);
                // The exception is logged and then rethrown, so callers still see the failure and
                // never get a false result.
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation errors reach the caller from here without being
                // logged by this method.
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// To delete CustomTable Permission to User
        /// </summary>
        /// <param name="userID">User ID</param>
        /// <param name="CustomTableID">CustomTable ID</param>
        /// <returns>Confirm Status</returns>
        public bool DeleteCustomTablePermissionToUser(int userID, int CustomTableID)
        {
            // The three delete methods share one shape and differ only in the ID column they
            // filter on.
            try
            {
                bool success = false;
                // Matches on user and table only, whatever the SecuritySettingID. FirstOrDefault
                // takes one row, so if duplicates exist, each call removes just one of them.
                var userdelete = dataContext.CustomTablePermissions.Where(dp => dp.UserID == userID && dp.CustomTableID == CustomTableID).FirstOrDefault();
                if (userdelete != null)
                {
                    Delete(userdelete);
                    // true means a row was found and handed to Delete. false means no row matched,
                    // and nothing else changes.
                    success = true;
                }
                return success;

            }
            catch (Exception ex)
            {
                ErrorLogHandling elog = new ErrorLogHandling();
                // The stack trace, the message and a fixed description are logged before the
                // rethrow.
                elog.SaveError("", "System", "CustomTablePermissionRepository/DeleteCustomTablePermissionToUser", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete CustomTable Permission To User");
                throw ex;
            }

        }

        /// <summary>
        /// To delete CustomTable Permission to Group
        /// </summary>
        /// <param name="groupID">Group ID</param>
        /// <param name="CustomTableID">CustomTable ID</param>
        /// <returns>Confirm Status</returns>
        public bool DeleteCustomTablePermissionToGroup(int groupID, int CustomTableID)
        {
            try
            {
                bool success = false;
                // Same lookup as the user delete, keyed on GroupID. It removes at most one row per
                // call.
                var Groupdelete = dataContext.CustomTablePermissions.Where(dp => dp.GroupID == groupID && dp.CustomTableID == CustomTableID).FirstOrDefault();
                if (Groupdelete != null)
                {
                    Delete(Groupdelete);
                    success = true;
                }
                return success;

            }
            catch (Exception ex)
            {
                ErrorLogHandling elog = new ErrorLogHandling();
                // The log entry names this method so group-delete failures can be told apart from
                // the user and role ones.
                elog.SaveError("", "System", "CustomTablePermissionRepository/DeleteCustomTablePermissionToGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete CustomTable Permission To Group");
                throw ex;
            }

        }

        /// <summary>
        /// To delete CustomTable Permission to Role
        /// </summary>
        /// <param name="roleID">Role ID</param>
        /// <param name="CustomTableID">CustomTable ID</param>
        /// <returns>Confirm Status</returns>
        public bool DeleteCustomTablePermissionToRole(int roleID, int CustomTableID)
        {
            try
            {
                bool success = false;
                // Same lookup keyed on RoleID. A row is removed whatever its SecuritySettingID.
                var roledelete = dataContext.CustomTablePermissions.Where(dp => dp.RoleID == roleID && dp.CustomTableID == CustomTableID).FirstOrDefault();
                if (roledelete != null)
                {
                    Delete(roledelete);
                    success = true;
                }
                return success;

            }
            catch (Exception ex)
            {
                ErrorLogHandling elog = new ErrorLogHandling();
                // The error is logged, then rethrown to the caller.
                elog.SaveError("", "System", "CustomTablePermissionRepository/DeleteCustomTablePermissionToRole", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete CustomTable Permission To Role");
                throw ex;
            }

        }
        #endregion

        #region [User]
        /// <summary>
        /// Get the User Assign to CustomTable
        /// </summary>
        /// <param name="CustomTableID">CustomTable ID</param>
        /// <returns>List of Users which are assigned to CustomTable</returns>
        public IList<UserModel> GetUserAssignToCustomTable(int CustomTableID)
        {
            // result is never returned null: the try block either assigns a sorted list or throws.
            IList<UserModel> result = null;
            try
            {
                // Loads into memory the UserID of every permission row for the table. Rows that
                // belong to a group or role add null entries. EF turns the later Contains call
                // into an SQL IN list. The result is the union of users named in any row for the
                // table and users joined to a row for the table whose SecuritySettingID is 2.
                // Union removes duplicate UserModel entries. The combined query runs only when the
                // sorted list is built with ToList, ordered by DisplayName. Each returned model
                // includes HashedPassword, PasswordSaltKey and ActivationCode copied from the user
                // entity.
                List<int?> assignmentpermissionss = dataContext.CustomTablePermissions.Where(customTablePermissions => customTablePermissions.CustomTableID == CustomTableID).Select(customTablePermissions => customTablePermissions.UserID).ToList();

                //Select the users id are assigned
                var assignusersresult = dataContext.Users.Where(users => assignmentpermissionss.Contains(users.UserID)).Select(users => new UserModel()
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


                //select users with Allow permission are assigned
                var finalresult = assignusersresult.Union(dataContext.Users.Join(dataContext.CustomTablePermissions,
                    users => users.UserID,
                    fp => fp.UserID,
                    (users, fp) => new { users, fp }).Where(h1 => h1.fp.SecuritySettingID == 2 && h1.fp.CustomTableID == CustomTableID).Select(fa => new UserModel()
                    {
                        UserID = fa.users.UserID,
                        UserName = fa.users.UserName,
                        HashedPassword = fa.users.HashedPassword,
                        PasswordSaltKey = fa.users.PasswordSaltKey,
                        CreatedAt = fa.users.CreatedAt,
                        UpdatedAt = fa.users.UpdatedAt,
                        EmailAddress = fa.users.EmailAddress,
                        DisplayName = fa.users.DisplayName,
                        PasswordResetRequired = fa.users.PasswordResetRequired,
                        isActive = fa.users.isActive,
                        PreferLanguage = fa.users.PreferLanguage,
                        ActivationDate = fa.users.ActivationDate,
                        ActivationCode = fa.users.ActivationCode,
                        IsDimensionUser = fa.users.IsDimensionUser
                    }));

                //Sorting the users data 
                result = finalresult.OrderBy(u => u.DisplayName).ToList();

            }
            catch (Exception ex)
            {
                ErrorLogHandling elog = new ErrorLogHandling();
                // The error is logged with a fixed description, then rethrown.
                elog.SaveError("", "System", "CustomTablePermissionRepository/GetUserAssignToCustomTable", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetUserAssignToCustomTable");
                throw ex;
            }

            // Holds the list sorted by DisplayName. It is empty when the table has no user rows.
            return result;

        }

        /// <summary>
        /// To Get the Users are not assigned to CustomTable
        /// </summary>
        /// <param name="CustomTableID">CustomTable id</param>
        /// <returns>List of Users not assigning to CustomTable</returns>
        public IList<UserModel> GetUserNotAssignToCustomTable(int CustomTableID)
        {
            // The null initial value is never returned: the try block assigns a list or throws.
            IList<UserModel> result = null;

            try
            {

                // Builds the same in-memory UserID list as the assigned query, null entries
                // included. For example, if table 5 has a row for user 3 and a row for group 7,
                // the list is [3, null].
                List<int?> customTablePermissions = dataContext.CustomTablePermissions.Where(customTablePermission => customTablePermission.CustomTableID == CustomTableID).Select(customTablePermission => customTablePermission.UserID).ToList();
                // Keeps users whose ID is absent from the list and whose IsDimensionUser is false.
                // With the list [3, null], user 3 is excluded, and a user 4 who is not a dimension
                // user is kept. This filter differs from the assigned query, which keeps dimension
                // users.
                var unassignedusersresult = dataContext.Users.Where(users => !customTablePermissions.Contains(users.UserID) && users.IsDimensionUser == false).Select(users => new UserModel()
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
                // ToList runs the query. Unlike the assigned query, no union step is involved
                // here.
                result = unassignedusersresult.OrderBy(u => u.DisplayName).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling elog = new ErrorLogHandling();
                // Failures are logged under this method's name before the rethrow.
                elog.SaveError("", "System", "CustomTablePermissionRepository/GetUserNotAssignToCustomTable", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetUserNotAssignToCustomTable");
                throw ex;
            }

            return result;
        }

        #endregion

        #region [Group]
        /// <summary>
        /// To get Groups assigned to CustomTable
        /// </summary>
        /// <param name="CustomTableID">CustomTable ID</param>
        /// <returns>List of Groups assigned to CustomTable</returns>
        public IList<GroupModel> GetGroupAssignToCustomTable(int CustomTableID)
        {
            // Set on every non-throwing path, so it is never null at the return.
            IList<GroupModel> result = null;

            try
            {

                // Collects the GroupID of each permission row for the table. User and role rows
                // add nulls.
                List<int?> assignmentpermissionss = dataContext.CustomTablePermissions.Where(customTablePermissions => customTablePermissions.CustomTableID == CustomTableID).Select(customTablePermissions => customTablePermissions.GroupID).ToList();

                // Selects groups whose ID is in the list. The GroupModel here leaves
                // IsDimensionsGroup unset, while the not-assigned query copies it. The union that
                // follows adds groups joined to a row for the table with SecuritySettingID 2, and
                // Union removes duplicates before sorting by GroupName.
                var assigngroupresult = dataContext.Groups.Where(groups => assignmentpermissionss.Contains(groups.GroupID)).Select(groups => new GroupModel()
                {
                    GroupID = groups.GroupID,
                    GroupName = groups.GroupName,
                    CreatedUser = groups.CreatedUser,
                    UpdatedUser = groups.UpdatedUser,
                    CreatedAt = groups.CreatedAt,
                    UpdatedAt = groups.UpdatedAt
                });

                //select groups with Allow permission are assigned
                var finalresult = assigngroupresult.Union(dataContext.Groups.Join(dataContext.CustomTablePermissions,
                    groups => groups.GroupID,
                    rp => rp.GroupID,
                    (groups, rp) => new { groups, rp }).Where(h1 => h1.rp.SecuritySettingID == 2 && h1.rp.CustomTableID == CustomTableID).Select(fa => new GroupModel()
                    {
                        GroupID = fa.groups.GroupID,
                        GroupName = fa.groups.GroupName,
                        CreatedUser = fa.groups.CreatedUser,
                        UpdatedUser = fa.groups.UpdatedUser,
                        CreatedAt = fa.groups.CreatedAt,
                        UpdatedAt = fa.groups.UpdatedAt
                    }));

                //Sorting the groups data 
                result = finalresult.OrderBy(u => u.GroupName).ToList();

            }
            catch (Exception ex)
            {
                ErrorLogHandling elog = new ErrorLogHandling();
                // The error is logged, then rethrown to the caller.
                elog.SaveError("", "System", "CustomTablePermissionRepository/GetGroupAssignToCustomTable", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetGroupAssignToCustomTable");
                throw ex;
            }

            return result;
        }

        /// <summary>
        /// To Get the Groups are not assigned to CustomTable
        /// </summary>
        /// <param name="CustomTableID">CustomTable id</param>
        /// <returns>List of Groups not assigning to CustomTable</returns>
        public IList<GroupModel> GetGroupNotAssignToCustomTable(int CustomTableID)
        {
            // Either assigned from the query or left unreturned because an exception is rethrown.
            IList<GroupModel> result = null;

            try
            {

                // Same GroupID list as the assigned query, nulls included.
                List<int?> customTablePermissions = dataContext.CustomTablePermissions.Where(customTablePermission => customTablePermission.CustomTableID == CustomTableID).Select(customTablePermission => customTablePermission.GroupID).ToList();

                // Excludes listed groups and any group whose IsDimensionsGroup is true, so a
                // dimension group never appears in either the not-assigned list or through this
                // filter.
                var groupresult = dataContext.Groups.Where(groups => !customTablePermissions.Contains(groups.GroupID) && groups.IsDimensionsGroup == false).Select(groups => new GroupModel()
                {
                    GroupID = groups.GroupID,
                    GroupName = groups.GroupName,
                    CreatedUser = groups.CreatedUser,
                    UpdatedUser = groups.UpdatedUser,
                    CreatedAt = groups.CreatedAt,
                    UpdatedAt = groups.UpdatedAt,
                    IsDimensionsGroup = groups.IsDimensionsGroup
                });
                // The query runs here, ordered by GroupName.
                result = groupresult.OrderBy(g => g.GroupName).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling elog = new ErrorLogHandling();
                // Failures are logged under this method's name before the rethrow.
                elog.SaveError("", "System", "CustomTablePermissionRepository/GetGroupNotAssignToCustomTable", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetGroupNotAssignToCustomTable");
                throw ex;
            }

            return result;
        }

        #endregion

        #region [Role]
        /// <summary>
        /// To Get the Roles assigned to CustomTable
        /// </summary>
        /// <param name="CustomTableID">CustomTable ID</param>
        /// <returns>List of Role assigned to CustomTable</returns>
        public IList<RoleModel> GetRoleAssignToCustomTable(int CustomTableID)
        {
            // Set on every non-throwing path, so it is never null at the return.
            IList<RoleModel> result = null;

            try
            {
                // Collects the RoleID of each permission row for the table, with nulls from user
                // and group rows.
                List<int?> customTablePermissions = dataContext.CustomTablePermissions.Where(customTablePermission => customTablePermission.CustomTableID == CustomTableID).Select(customTablePermission => customTablePermission.RoleID).ToList();

                // Selects roles whose ID is in the list, without IsDimensionsRole. The following
                // union adds roles joined to a row for the table with SecuritySettingID 2, and the
                // merged set is sorted by RoleName.
                var roleresult = dataContext.Roles.Where(role => customTablePermissions.Contains(role.RoleID)).Select(role => new RoleModel()
                {
                    RoleID = role.RoleID,
                    RoleName = role.RoleName,
                    CreatedUser = role.CreatedUser,
                    UpdatedUser = role.UpdatedUser,
                    CreatedAt = role.CreatedAt,
                    UpdatedAt = role.UpdatedAt
                });


                //select roles with Allow permission are assigned
                var finalresult = roleresult.Union(dataContext.Roles.Join(dataContext.CustomTablePermissions,
                    role => role.RoleID,
                    rp => rp.RoleID,
                    (role, rp) => new { role, rp }).Where(h1 => h1.rp.SecuritySettingID == 2 && h1.rp.CustomTableID == CustomTableID).Select(fa => new RoleModel()
                    {
                        RoleID = fa.role.RoleID,
                        RoleName = fa.role.RoleName,
                        CreatedUser = fa.role.CreatedUser,
                        UpdatedUser = fa.role.UpdatedUser,
                        CreatedAt = fa.role.CreatedAt,
                        UpdatedAt = fa.role.UpdatedAt
                    }));

                //Sorting the roles data 
                result = finalresult.OrderBy(u => u.RoleName).ToList();

            }
            catch (Exception ex)
            {
                ErrorLogHandling elog = new ErrorLogHandling();
                // The error is logged, then rethrown to the caller.
                elog.SaveError("", "System", "CustomTablePermissionRepository/GetRoleAssignToCustomTable", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetRoleAssignToCustomTable");
                throw ex;
            }



            // Holds the roles with a row for the table. It is empty if there are none.
            return result;
        }

        /// <summary>
        /// To Get the Roles are not assigned to CustomTable
        /// </summary>
        /// <param name="CustomTableID">CustomTable id</param>
        /// <returns>List of Roles not assigning to CustomTable</returns>
        public IList<RoleModel> GetRoleNotAssignToCustomTable(int CustomTableID)
        {
            // Either assigned from the query or left unreturned because an exception is rethrown.
            IList<RoleModel> result = null;

            try
            {

                // Same RoleID list as the assigned query, nulls included.
                List<int?> customTablePermissions = dataContext.CustomTablePermissions.Where(customTablePermission => customTablePermission.CustomTableID == CustomTableID).Select(customTablePermission => customTablePermission.RoleID).ToList();
                // Unlike the user and group variants, there is no dimension filter here: every
                // role without a row for the table is returned, dimension roles included, with
                // IsDimensionsRole copied into the model.
                var roleresult = dataContext.Roles.Where(role => !customTablePermissions.Contains(role.RoleID)).Select(role => new RoleModel()
                {
                    RoleID = role.RoleID,
                    RoleName = role.RoleName,
                    CreatedUser = role.CreatedUser,
                    UpdatedUser = role.UpdatedUser,
                    CreatedAt = role.CreatedAt,
                    UpdatedAt = role.UpdatedAt,
                    IsDimensionsRole = role.IsDimensionsRole
                });
                // ToList runs the query, ordered by RoleName.
                result = roleresult.OrderBy(r => r.RoleName).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling elog = new ErrorLogHandling();
                // Failures are logged under this method's name before the rethrow.
                elog.SaveError("", "System", "CustomTablePermissionRepository/GetRoleNotAssignToCustomTable", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetRoleNotAssignToCustomTable");
                throw ex;
            }

            return result;
        }

        #endregion
    }
}
