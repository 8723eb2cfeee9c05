/*
 * Reads and writes AssignmentPermission rows, each of which links an assignment to a user, a group
 * or a role and carries a SecuritySettingID. Writes go through the inherited AddNew, Update and
 * Delete on the shared dataContext. Reads project Users, Groups and Roles into UserModel,
 * GroupModel and RoleModel lists sorted by name. Each kind of principal has two reads: those
 * linked to the assignment, and those not linked, limited to dimension-flagged records. Every
 * method logs failures through ErrorLogHandling and rethrows, except that AddAssignmentPermission
 * logs only entity validation failures.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity.Validation;
using System.Transactions;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository bound to the AssignmentPermission entity and CalvoVioDBContext; dataContext,
    /// AddNew, Update and Delete are inherited from BaseRepository.
    /// </summary>
    public class AssignmentPermissionRepository : BaseRepository<AssignmentPermission, CalvoVioDBContext>, IAssignmentPermissionRepository
    {
        /// <summary>
        /// To Add New Assignment Permission
        /// </summary>
        /// <param name="assignmentpermissionModel"></param>
        /// <returns></returns>
        public bool AddAssignmentPermission(AssignmentPermissionModel assignmentpermissionModel)
        {
            // Acts as an upsert for one permission row. If a row already links the assignment to
            // the model's user, group or role, that row gets the new SecuritySettingID; otherwise
            // a new row is created with all three IDs copied as given. Returns true whenever no
            // exception escapes, whether it updated or inserted.
            try
            {
                // Each lookup runs as its own query at FirstOrDefault, so all three run on every
                // call even when the first one matches. Each takes only the first row found for
                // the assignment plus one kind of ID.
                var assignpermissionUser = dataContext.AssignmentPermissions.Where(dp => dp.AssignmentID == assignmentpermissionModel.AssignmentID && dp.UserID == assignmentpermissionModel.UserID).FirstOrDefault();
                var assignpermissionGroup = dataContext.AssignmentPermissions.Where(dp => dp.AssignmentID == assignmentpermissionModel.AssignmentID && dp.GroupID == assignmentpermissionModel.GroupID).FirstOrDefault();
                var assignpermissionRole = dataContext.AssignmentPermissions.Where(dp => dp.AssignmentID == assignmentpermissionModel.AssignmentID && dp.RoleID == assignmentpermissionModel.RoleID).FirstOrDefault();
                // Branch order sets priority: user, then group, then role. For example, a model
                // with AssignmentID 5, UserID 7 and GroupID 3, where rows exist for both, updates
                // only the user row and leaves the group row untouched. The HasValue check keeps a
                // lookup done with a null ID from selecting a row for a principal the model does
                // not carry.
                if (assignpermissionUser != null && assignmentpermissionModel.UserID.HasValue)
                {
                    // An existing row is reused instead of adding a duplicate. It takes the
                    // model's SecuritySettingID, as a new row does, and UpdatedAt is not changed
                    // on this path.
                    assignpermissionUser.SecuritySettingID = assignmentpermissionModel.SecuritySettingID;
                    Update(assignpermissionUser);
                }
                else if (assignpermissionGroup != null && assignmentpermissionModel.GroupID.HasValue)
                {
                    // Reached only when the user branch did not fire, either because the model has
                    // no UserID or because no user row exists for this assignment.
                    assignpermissionGroup.SecuritySettingID = assignmentpermissionModel.SecuritySettingID;
                    Update(assignpermissionGroup);
                }
                else if (assignpermissionRole != null && assignmentpermissionModel.RoleID.HasValue)
                {
                    // Checked last, so a role row is reused only when neither a user nor a group
                    // row was reused.
                    assignpermissionRole.SecuritySettingID = assignmentpermissionModel.SecuritySettingID;
                    Update(assignpermissionRole);
                }
                else
                {
                    // Reached when no existing row matched for any ID the model carries. This
                    // includes a model with no UserID, GroupID or RoleID at all, which yields a
                    // row with all three null.
                    AssignmentPermission assign = new AssignmentPermission();

                    assign.AssignmentID = assignmentpermissionModel.AssignmentID;
                    // A new row takes SecuritySettingID from the model, as the reuse branches
                    // above do.
                    assign.SecuritySettingID = assignmentpermissionModel.SecuritySettingID;
                    assign.UserID = assignmentpermissionModel.UserID;
                    assign.GroupID = assignmentpermissionModel.GroupID;
                    assign.RoleID = assignmentpermissionModel.RoleID;
                    // CreatedAt and UpdatedAt take separate local-time DateTime.Now readings, so
                    // they can differ by a few ticks.
                    assign.CreatedAt = DateTime.Now;
                    assign.UpdatedAt = DateTime.Now;
                    AddNew(assign);
                }

                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                // Builds a readable summary of the failures. It has a header naming the entity
                // type and its tracking state, then one line per failed property, such as -
                // Property: "AssignmentID", Error: followed by the validation message.
                var msg = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    msg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        msg = msg + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                // Save the error handling
                ErrorLogHandling errorLog = new ErrorLogHandling();
                // The log entry receives the stack trace, the exception message and the built
                // summary; the same exception then goes back to the caller.
                errorLog.SaveError("", "System", "AssignmentPermissionRepository/AddAssignmentPermission", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), msg);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Any other failure propagates to the caller without a log entry.
                throw ex;
            }
        }

        /// <summary>
        /// to Delete Assignment Permission by Assignment ID 
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="AssignmentID"></param>
        /// <returns></returns>
        public bool DeleteAssignmentPermissionToUser(int userID, int AssignmentID)
        {
            // Removes at most one row, the first that links this user to the assignment. Returns
            // false, with nothing deleted, when no such row exists, so callers can tell a no-op
            // from a removal. Rows linking the same user to other assignments are not touched.
            try
            {
                bool result = false;
                var assignmentpermission = dataContext.AssignmentPermissions.Where(dp => dp.UserID == userID && dp.AssignmentID == AssignmentID)
                                 .FirstOrDefault();
                if (assignmentpermission != null)
                {
                    Delete(assignmentpermission);
                    result = true;
                }

                return result;
            }
            catch (Exception ex)
            {
                // Save the error handling
                ErrorLogHandling errorLog = new ErrorLogHandling();
                // The exception is logged with a fixed description and rethrown, so the caller
                // still sees the failure.
                errorLog.SaveError("", "System", "AssignmentPermissionRepository/DeleteAssignmentPermissionToUser", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Assignment Permission To User");
                throw ex;
            }
        }

        /// <summary>
        /// to Delete Group Assignment Permission by Assignment ID 
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="AssignmentID"></param>
        /// <returns></returns>
        public bool DeleteAssignmentPermissionToGroup(int groupID, int AssignmentID)
        {
            // Same pattern as the user delete, keyed on GroupID. Only rows whose GroupID equals
            // groupID can match, so user and role rows on the assignment stay in place.
            try
            {
                bool result = false;
                var assignmentpermission = dataContext.AssignmentPermissions.Where(dp => dp.GroupID == groupID && dp.AssignmentID == AssignmentID)
                                 .FirstOrDefault();
                if (assignmentpermission != null)
                {
                    Delete(assignmentpermission);
                    result = true;
                }

                return result;
            }
            catch (Exception ex)
            {
                // Save the error handling
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "AssignmentPermissionRepository/DeleteAssignmentPermissionToGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Assignment Permission To Group");
                throw ex;
            }
        }

        /// <summary>
        /// To Delete a Role Assignment Permission by Assignment ID 
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="AssignmentID"></param>
        /// <returns></returns>
        public bool DeleteAssignmentPermissionToRole(int roleID, int AssignmentID)
        {
            // Same pattern keyed on RoleID: returns true after removing the first matching row, or
            // false when the role has no row on this assignment.
            try
            {
                bool result = false;
                var assignmentpermission = dataContext.AssignmentPermissions.Where(dp => dp.RoleID == roleID && dp.AssignmentID == AssignmentID)
                                 .FirstOrDefault();
                if (assignmentpermission != null)
                {
                    Delete(assignmentpermission);
                    result = true;
                }

                return result;
            }
            catch (Exception ex)
            {
                // Save the error handling
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "AssignmentPermissionRepository/DeleteAssignmentPermissionToRole", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Assignment Permission To Role");
                throw ex;
            }
        }

        /// <summary>
        /// To Get Dimension Users who are either assigned through individual permission or group and Role
        /// </summary>
        /// <param name="AssignmentID"></param>
        /// <returns></returns>
        public IList<UserModel> GetUserAssignToSynergyPortalAssignment(int AssignmentID)
        {
            // Composes two user queries for the assignment, unions them in the database and sorts
            // by DisplayName. All database work for the final list happens at the ToList call.
            try
            {
                List<UserModel> usermodel = new List<UserModel>();

                // Runs at once and pulls the UserID of every row on the assignment into memory;
                // the next query sends that list back as an ID filter.
                var assignmentpermissionss = dataContext.AssignmentPermissions.Where(assignmentpermissions => assignmentpermissions.AssignmentID == AssignmentID).Select(assignmentpermissions => assignmentpermissions.UserID).ToList();
                // Not executed here; the projection stays a query until the combined result is
                // listed. It copies every user column the model exposes, password hash and salt
                // included, and it does not filter on IsDimensionUser, unlike the not-assigned
                // list.
                var userListIndividual = dataContext.Users.Where(u => assignmentpermissionss.Contains(u.UserID)).Select(users => new UserModel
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

                // Joins users to this assignment's rows whose SecuritySettingID is 2, giving one
                // output row per matching permission row before the union.
                var userListGroup =
                (from users in dataContext.Users join fp in dataContext.AssignmentPermissions on users.UserID equals fp.UserID where (fp.SecuritySettingID == 2 && fp.AssignmentID == AssignmentID) select new UserModel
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
                } );
                // Union drops repeated rows, so a user found by both queries appears once.
                // Sameness is judged on all projected columns.
                var combinedresult = userListIndividual.Union(userListGroup);
                // Sorting and listing run the combined query in one round trip. An assignment with
                // no rows gives an empty list, because the ID filter is empty and the join finds
                // nothing.
                usermodel = combinedresult.OrderBy(u => u.DisplayName).ToList<UserModel>();
                return usermodel;
            }
            catch (Exception ex)
            {
                // Save the error handling
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "AssignmentPermissionRepository/GetUserAssignToSynergyPortalAssignment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetUserAssignToSynergyPortalAssignment");
                throw ex;
            }
        }

        /// <summary>
        /// To Get Dimension Users who are either not assigned through individual permission or group and Role
        /// </summary>
        /// <param name="AssignmentID"></param>
        /// <returns></returns>
        public IList<UserModel> GetUserNotAssignToSynergyPortalAssignment(int AssignmentID)
        {
            // Lists dimension users not directly linked to the assignment by excluding every
            // UserID found on its rows.
            try
            {
                List<UserModel> usermodel = new List<UserModel>();
                // Loaded first so the exclusion below can be sent to the database as an ID list.
                // If the assignment has no rows, nobody is excluded and every user flagged
                // IsDimensionUser is returned.
                var assignmentPermissions = dataContext.AssignmentPermissions.Where(assignmentPermission => assignmentPermission.AssignmentID == AssignmentID).Select(assignmentPermission => assignmentPermission.UserID).ToList();
                // Only direct UserID matches are excluded, so a user reached through a linked
                // group or role is still listed. The IsDimensionUser == true filter keeps every
                // other user out.
                var userlist = (dataContext.Users.Where(users => !assignmentPermissions.Contains(users.UserID) && users.IsDimensionUser == true).Select(users => new UserModel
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
                }));
                // Ordering by DisplayName runs in the database as part of the single query that
                // ToList executes.
                usermodel = userlist.OrderBy(u => u.DisplayName).ToList<UserModel>();
                return usermodel;
            }
            catch (Exception ex)
            {
                // Save the error handling
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "AssignmentPermissionRepository/GetUserNotAssignToSynergyPortalAssignment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetUserNotAssignToSynergyPortalAssignment");
                throw ex;
            }
        }

        /// <summary>
        /// To Get Dimension Group assigned to selected Assignment ID
        /// </summary>
        /// <param name="AssignmentID"></param>
        /// <returns></returns>
        public IList<GroupModel> GetGroupAssignToSynergyPortalAssignment(int AssignmentID)
        {
            // Same shape as the user version, built over Groups and GroupID and sorted by
            // GroupName. This list does not filter on IsDimensionsGroup and leaves
            // GroupModel.IsDimensionsGroup unassigned.
            try
            {
                List<GroupModel> groupmodel = new List<GroupModel>();

                // Every GroupID on the assignment's rows is loaded into memory here. Rows for
                // users or roles contribute their GroupID value too.
                var assignmentpermissionss = dataContext.AssignmentPermissions.Where(assignmentpermissions => assignmentpermissions.AssignmentID == AssignmentID).Select(assignmentpermissions => assignmentpermissions.GroupID).ToList();
                var userListIndividual = dataContext.Groups.Where(groups => assignmentpermissionss.Contains(groups.GroupID)).Select(groups => new GroupModel
                {
                    GroupID = groups.GroupID,
                    GroupName = groups.GroupName,
                    CreatedUser = groups.CreatedUser,
                    UpdatedUser = groups.UpdatedUser,
                    CreatedAt = groups.CreatedAt,
                    UpdatedAt = groups.UpdatedAt
                });


                // Joins groups to this assignment's rows whose SecuritySettingID is 2. These rows
                // are merged with the ID-filter result below.
                var userListGroup =
                (from groups in dataContext.Groups join rp in dataContext.AssignmentPermissions on groups.GroupID equals rp.GroupID where (rp.SecuritySettingID == 2 && rp.AssignmentID == AssignmentID) select new GroupModel
                {
                    GroupID = groups.GroupID,
                    GroupName = groups.GroupName,
                    CreatedUser = groups.CreatedUser,
                    UpdatedUser = groups.UpdatedUser,
                    CreatedAt = groups.CreatedAt,
                    UpdatedAt = groups.UpdatedAt
                });



                // Union merges the two group queries in the database and drops rows that are
                // identical across all projected columns.
                var combinedresult = userListIndividual.Union(userListGroup);
                groupmodel = combinedresult.OrderBy(g => g.GroupName).ToList<GroupModel>();

                return groupmodel;
            }
            catch (Exception ex)
            {

                // Save the error handling
                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Logged under this method's own name, then rethrown to the caller.
                errorLog.SaveError("", "System", "AssignmentPermissionRepository/GetGroupAssignToSynergyPortalAssignment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetGroupAssignToSynergyPortalAssignment");
                throw ex;
            }
        }

        /// <summary>
        /// To Get Dimension Group not assigned to selected Assignment ID
        /// </summary>
        /// <param name="AssignmentID"></param>
        /// <returns></returns>
        public IList<GroupModel> GetGroupNotAssignToSynergyPortalAssignment(int AssignmentID)
        {
            // Lists dimension groups with no row on the assignment. An assignment without rows
            // returns every group flagged IsDimensionsGroup.
            try
            {
                List<GroupModel> groupmodel = new List<GroupModel>();
                var assignmentPermissions = dataContext.AssignmentPermissions.Where(assignmentPermission => assignmentPermission.AssignmentID == AssignmentID).Select(assignmentPermission => assignmentPermission.GroupID).ToList();

                // IsDimensionsGroup is both the filter and a copied field, so every returned
                // GroupModel carries true in it. A group is excluded only when its own ID appears
                // on one of the assignment's rows.
                var grouplist = (dataContext.Groups.Where(groups => !assignmentPermissions.Contains(groups.GroupID) && groups.IsDimensionsGroup == true).Select(groups => new GroupModel
                {
                    GroupID = groups.GroupID,
                    GroupName = groups.GroupName,
                    CreatedUser = groups.CreatedUser,
                    UpdatedUser = groups.UpdatedUser,
                    CreatedAt = groups.CreatedAt,
                    UpdatedAt = groups.UpdatedAt,
                    IsDimensionsGroup = groups.IsDimensionsGroup
                }));
                // The ordering by GroupName is applied in the query, and ToList runs it.
                groupmodel = grouplist.OrderBy(g => g.GroupName).ToList<GroupModel>();
                return groupmodel;
            }
            catch (Exception ex)
            {
                // Save the error handling
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "AssignmentPermissionRepository/GetGroupNotAssignToSynergyPortalAssignment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetGroupNotAssignToSynergyPortalAssignment");
                throw ex;
            }
        }

        /// <summary>
        /// To Get Dimension Role assigned to selected Assignment ID
        /// </summary>
        /// <param name="AssignmentID"></param>
        /// <returns></returns>
        public IList<RoleModel> GetRoleAssignToSynergyPortalAssignment(int AssignmentID)
        {
            // Same shape as the user and group versions, built over Roles and RoleID and sorted by
            // RoleName. RoleModel.IsDimensionsRole is left unassigned here.
            try
            {
                List<RoleModel> rolemodel = new List<RoleModel>();

                // Loads the RoleID of each row on the assignment into memory for use as a filter
                // in the next query.
                var assignmentpermissionss = dataContext.AssignmentPermissions.Where(assignmentPermission => assignmentPermission.AssignmentID == AssignmentID).Select(assignmentPermission => assignmentPermission.RoleID).ToList();
                var userListIndividual = dataContext.Roles.Where(role => assignmentpermissionss.Contains(role.RoleID)).Select(role => new RoleModel
                {
                    RoleID = role.RoleID,
                    RoleName = role.RoleName,
                    CreatedUser = role.CreatedUser,
                    UpdatedUser = role.UpdatedUser,
                    CreatedAt = role.CreatedAt,
                    UpdatedAt = role.UpdatedAt
                });

                // Joins roles to this assignment's rows whose SecuritySettingID is 2, as the user
                // and group versions do.
                var userListGroup =
                (from role in dataContext.Roles join rp in dataContext.AssignmentPermissions on role.RoleID equals rp.RoleID where (rp.SecuritySettingID == 2 && rp.AssignmentID == AssignmentID) select new RoleModel
                {
                    RoleID = role.RoleID,
                    RoleName = role.RoleName,
                    CreatedUser = role.CreatedUser,
                    UpdatedUser = role.UpdatedUser,
                    CreatedAt = role.CreatedAt,
                    UpdatedAt = role.UpdatedAt
                });

                // The union runs in the database at ToList and collapses rows that are identical
                // across all projected role columns.
                var combinedresult = userListIndividual.Union(userListGroup);
                rolemodel = combinedresult.OrderBy(r => r.RoleName).ToList<RoleModel>();

                return rolemodel;
            }
            catch (Exception ex)
            {

                // Save the error handling
                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Logged under this method's own name, then rethrown to the caller.
                errorLog.SaveError("", "System", "AssignmentPermissionRepository/GetRoleAssignToSynergyPortalAssignment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetRoleAssignToSynergyPortalAssignment");
                throw ex;
            }
        }

        /// <summary>
        /// To Get  Dimension Role not assigned to selected Assignment ID
        /// </summary>
        /// <param name="AssignmentID"></param>
        /// <returns></returns>
        public IList<RoleModel> GetRoleNotAssignToSynergyPortalAssignment(int AssignmentID)
        {
            // Lists dimension roles with no row on the assignment. When the assignment has no
            // rows, every role flagged IsDimensionsRole is returned.
            try
            {
                List<RoleModel> rolemodel = new List<RoleModel>();

                var assignmentPermissions = dataContext.AssignmentPermissions.Where(assignmentPermission => assignmentPermission.AssignmentID == AssignmentID).Select(assignmentPermission => assignmentPermission.RoleID).ToList();
                // The role is excluded only if its own ID is on an assignment row.
                // IsDimensionsRole is filtered to true and copied, so each returned RoleModel has
                // it set.
                var rolelist = (dataContext.Roles.Where(role => !assignmentPermissions.Contains(role.RoleID) && role.IsDimensionsRole == true).Select(role => new RoleModel
                {
                    RoleID = role.RoleID,
                    RoleName = role.RoleName,
                    CreatedUser = role.CreatedUser,
                    UpdatedUser = role.UpdatedUser,
                    CreatedAt = role.CreatedAt,
                    UpdatedAt = role.UpdatedAt,
                    IsDimensionsRole = role.IsDimensionsRole
                }));
                // Sorted by RoleName in the database; the query runs at ToList.
                rolemodel = rolelist.OrderBy(r => r.RoleName).ToList<RoleModel>();
                return rolemodel;
            }
            catch (Exception ex)
            {
                // Save the error handling
                ErrorLogHandling errorLog = new ErrorLogHandling();
                // The failure is logged with this method's name and a fixed description before
                // being rethrown.
                errorLog.SaveError("", "System", "AssignmentPermissionRepository/GetRoleNotAssignToSynergyPortalAssignment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetRoleNotAssignToSynergyPortalAssignment");
                throw ex;
            }
        }
    }
}
