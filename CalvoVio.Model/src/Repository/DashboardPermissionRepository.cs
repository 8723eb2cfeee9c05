/*
 * Stores and queries the rows that give a user, group or role a SecuritySettingID on one dashboard
 * configuration, working through the inherited dataContext and the inherited Update, AddNew and
 * Delete methods. A grant looks for an existing row on that dashboard for the user, then the
 * group, then the role, and changes its SecuritySettingID, or inserts a new row when none applies.
 * Each delete method removes at most one matching row and reports whether it found one. The six
 * list methods each take the IDs on this dashboard's rows and return the users, groups or roles
 * inside or outside that set, joined with those holding SecuritySettingID 2 rows and sorted by
 * name. Failures are logged through ErrorLogHandling.SaveError and rethrown, except that a grant
 * logs only entity validation failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System.Web.Configuration;
using CalvoVio.Helper;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The dataContext and the Update, AddNew and Delete methods come from BaseRepository over
    /// CalvoVioDBContext. No method here calls SaveChanges itself, so when a change reaches the
    /// database depends on those inherited methods.
    /// </summary>
    public class DashboardPermissionRepository : BaseRepository<DashboardPermission, DAL.CalvoVioDBContext>, IDashboardPermissionRepository
    {
        /// <summary>
        /// Method added new  permission to user
        /// </summary>
        /// <param name="dashboardpermissionModel"></param>
        /// <returns></returns>
        public bool AddDashboardPermission(DashboardPermissionModel dashboardpermissionModel)
        {
            // Returns true whenever no exception escapes, whether a row was updated or inserted,
            // so the result does not tell the caller which one happened. Example: a model for
            // dashboard 3 with UserID 5 and no group or role updates dashboard 3's existing row
            // for user 5 if there is one, and otherwise inserts a new row.
            try
            {
                 // All three lookups run as separate queries, even though at most one result is
                 // used. With several rows for the same pair, FirstOrDefault takes whichever row
                 // the database returns first.
                 DashboardPermission userpermissiondata = dataContext.DashboardPermissions.Where
                                                          (rp =>rp.DashboardConfigurationID == dashboardpermissionModel.DashboardConfigurationID
                                                              && rp.UserID == dashboardpermissionModel.UserID).FirstOrDefault();

                 // Matched on GroupID and dashboard alone. If the model also carries a UserID that
                 // finds a row, this result is ignored because the user branch is tested first.
                 DashboardPermission grouppermissiondata = dataContext.DashboardPermissions.Where
                                                              (rp => rp.DashboardConfigurationID == dashboardpermissionModel.DashboardConfigurationID
                                                              && rp.GroupID == dashboardpermissionModel.GroupID).FirstOrDefault();

                 // Role is tested last, so a model whose user, group and role IDs all match
                 // existing rows changes only the user row.
                 DashboardPermission rolepermissiondata = dataContext.DashboardPermissions.Where
                                                              (rp => rp.DashboardConfigurationID == dashboardpermissionModel.DashboardConfigurationID
                                                              && rp.RoleID == dashboardpermissionModel.RoleID).FirstOrDefault();


                // The HasValue checks stop a row matched through a null ID from being reused.
                // Without them, a group grant could update some user's row on the same
                // dashboard.
                if (userpermissiondata != null && dashboardpermissionModel.UserID.HasValue)
                {
                    // An existing row keeps all its other fields. Only SecuritySettingID changes,
                    // to the model's own SecuritySettingID, as a new row takes it.
                    userpermissiondata.SecuritySettingID = dashboardpermissionModel.SecuritySettingID;
                    // Precedence is user, then group, then role. Only the first branch whose row
                    // exists and whose ID is set runs.
                    Update(userpermissiondata);
                }
                else if (grouppermissiondata != null && dashboardpermissionModel.GroupID.HasValue)
                {
                    // Reached only when the user branch did not apply, either because the model
                    // has no UserID or because no row for that user exists on this dashboard.
                    grouppermissiondata.SecuritySettingID = dashboardpermissionModel.SecuritySettingID;
                    Update(grouppermissiondata);
                }
                else if (rolepermissiondata != null && dashboardpermissionModel.RoleID .HasValue)
                {
                    // Reached only when neither a user row nor a group row was updated.
                    rolepermissiondata.SecuritySettingID = dashboardpermissionModel.SecuritySettingID;
                    // The role row keeps its DashboardConfigurationID, CreatedAt and CreatedUser.
                    // Only the security setting changes.
                    Update(rolepermissiondata);
                }
                else
                {
                    // Insert path: every field comes from the model except CreatedAt. UserID,
                    // GroupID and RoleID are copied as given, so a model with several of them set
                    // produces one row that carries all of them.
                    DashboardPermission dashboardpermission = new DashboardPermission();
                    dashboardpermission.DashboardConfigurationID = dashboardpermissionModel.DashboardConfigurationID;
                    dashboardpermission.UserID = dashboardpermissionModel.UserID;
                    dashboardpermission.SecuritySettingID = dashboardpermissionModel.SecuritySettingID;
                    dashboardpermission.GroupID = dashboardpermissionModel.GroupID;
                    dashboardpermission.RoleID = dashboardpermissionModel.RoleID;
                    // DateTime.Now is the server's local time, not UTC.
                    dashboardpermission.CreatedAt = DateTime.Now;
                    dashboardpermission.CreatedUser = dashboardpermissionModel.CreatedUser;
                    // The key is copied from the model as is, so the caller decides which key
                    // value goes with the new row.
                    dashboardpermission.DashboardPermissionID = dashboardpermissionModel.DashboardPermissionID;
                    AddNew(dashboardpermission); 
                }

                // Reached after either the update path or the insert path.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // The message is built only for the log entry. The exception thrown afterwards is
                // the caught one, so the text is not attached to it.
                string message = string.Empty;

                // Each DbEntityValidationResult describes one entity that failed validation, with
                // its entry and the list of its property errors.
                foreach (System.Data.Entity.Validation.DbEntityValidationResult validationErrors in dbEx.EntityValidationErrors)
                {
                    // Heading line, for example: Entity of type "DashboardPermission" in state
                    // "Added" has the following validation errors:
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (System.Data.Entity.Validation.DbValidationError validationError in validationErrors.ValidationErrors)
                    {
                        // Each failing property adds a new line that names the property and its
                        // validation message.
                        message += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                // This catch can only see validation failures raised inside the try block, that
                // is, during Update or AddNew.
                ErrorLogHandling errhandle = new ErrorLogHandling();
                // Arguments in order: an empty first value, "System", the method path used as the
                // source, the stack trace, the exception message, and the assembled validation
                // detail.
                errhandle.SaveError("", "System", "DashboardPermissionRepository/AddDashboardPermission", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), message);
                // Thrown again after logging so the caller still sees the failure.
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Any other exception goes back to the caller without being logged here, unlike
                // the other methods in this class.
                throw ex;
            }
           
        }
        /// <summary>
        /// Method to delete Dashboard Permission to User
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="dashboardconfigurationId"></param>
        /// <returns></returns>
        public bool DeleteDashboardPermissionToUser(int userID, int dashboardconfigurationId)
        {
            // Removes the first row linking this user to this dashboard and returns true, or
            // returns false with nothing changed when no such row exists. Example: user 5 with two
            // rows on dashboard 3 loses one row per call, so two calls return true and a third
            // returns false.
            try
            {

                bool exists = false;
                // Matches on UserID and dashboard only, so a row that also carries a group or role
                // ID is removed as well.
                DashboardPermission userpermissiondata = dataContext.DashboardPermissions.Where
                                                          ( rp => rp.UserID == userID  
                                                              && rp.DashboardConfigurationID == dashboardconfigurationId).FirstOrDefault();

                if (userpermissiondata != null)
                {
                    // Delete is given the tracked entity found above, so only that one row is
                    // affected.
                    Delete(userpermissiondata);
                    exists = true;
                }
                else
                {
                    exists = false;
                }
                    return exists;
                }
            
            catch (Exception ex)
            {
                // The log entry gets the method path and a fixed detail string. The exception is
                // then thrown again to the caller.
                ErrorLogHandling errhandle = new ErrorLogHandling();
                errhandle.SaveError("", "System", "DashboardPermissionRepository/DeleteDashboardPermissionToUser", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteDashboardPermissionToUser");
                throw ex;
            }
        }

        
        /// <summary>
        /// Method to delete Dashboard Permission to Group
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="dashboardconfigurationId"></param>
        /// <returns></returns>
        public bool DeleteDashboardPermissionToGroup(int groupID, int dashboardconfigurationId)
        {
            // Removes at most one row linking this group to this dashboard, returning true if a
            // row was found and false otherwise. Any other rows for the same group and dashboard
            // stay in place.
            try
            {
                bool exists = false;
                // A row that names this group and also a user or role is removed too, since only
                // GroupID and dashboard are compared.
                DashboardPermission grouppermissiondata = dataContext.DashboardPermissions.Where
                                                          ( rp => rp.GroupID == groupID  
                                                              && rp.DashboardConfigurationID == dashboardconfigurationId).FirstOrDefault();

                if (grouppermissiondata != null)
                {
                    Delete(grouppermissiondata);
                    exists = true;
                }

                // exists stays false when no row matched, so the caller can tell that nothing was
                // removed.
                return exists;
            }

            catch (Exception ex)
            {
                // Logged with this method's path and then thrown again, the same as the other
                // delete methods.
                ErrorLogHandling errhandle = new ErrorLogHandling();
                errhandle.SaveError("", "System", "DashboardPermissionRepository/DeleteDashboardPermissionToGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteDashboardPermissionToGroup");
                throw ex;
            }
        }
        /// <summary>
        /// Method to delete Dashboard Permission to Role
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="dashboardconfigurationId"></param>
        /// <returns></returns>
        public bool DeleteDashboardPermissionToRole(int roleID, int dashboardconfigurationId)
        {
            // Removes at most one row linking this role to this dashboard and returns whether a
            // row was found. Repeated calls remove any remaining duplicate rows one at a time.
            try
            {
                bool exists = false;
                // Only RoleID and dashboard are compared, so a row that also carries a user or
                // group ID is removed as well.
                DashboardPermission rolepermissiondata = dataContext.DashboardPermissions.Where
                                                          ( rp => rp.RoleID == roleID  
                                                              && rp.DashboardConfigurationID  == dashboardconfigurationId).FirstOrDefault();

                if (rolepermissiondata != null)
                {
                    Delete(rolepermissiondata);
                    exists = true;
                }

                // False means no row for this role existed on the dashboard.
                return exists;
            }

            catch (Exception ex)
            {
                // Logged with this method's path and then thrown again to the caller.
                ErrorLogHandling errhandle = new ErrorLogHandling();
                errhandle.SaveError("", "System", "DashboardPermissionRepository/DeleteDashboardPermissionToRole", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteDashboardPermissionToRole");
                throw ex;
            }
        }

        /// <summary>
        /// Method to get  UserList for selected Dashboard configuration with some permission
        /// </summary>
        /// <param name="dashboardconfigurationId"></param>
        /// <returns></returns>
        public IList<UserModel> GetUserAssignToDashboardConfiguration(int dashboardconfigurationId)
        {
            // Builds one deferred query and runs it at ToList. It returns each user referenced by
            // any row on this dashboard once, ordered by DisplayName. Example: rows on dashboard 3
            // for users 5 and 9 and for group 7 return users 5 and 9, since the group row has a
            // null UserID, which equals no user's ID.
            try
            {
                // Left as an IQueryable, so this query is not run here. It becomes a subquery
                // inside the users query below, and its UserID is null on rows granted to a group
                // or role.
                IQueryable<int?> dashboardconfigurationPermissions = dataContext.DashboardPermissions.Where(dashboardconfigurationPermission =>
                                                                  dashboardconfigurationPermission.DashboardConfigurationID == dashboardconfigurationId
                                                                   ).Select(dashboardconfigurationPermission =>
                                                                 dashboardconfigurationPermission.UserID);


                // Contains on the deferred subquery is translated into SQL and evaluated in the
                // database.
                IQueryable<User> ls = dataContext.Users.Where(users => dashboardconfigurationPermissions.Contains(users.UserID));

                // Projects into UserModel inside the query, so only these three columns are read
                // from the database.
                var ls_s = ls.Select(x => new UserModel()
                                                   {
                                                       UserID = x.UserID,
                                                       UserName = x.UserName,
                                                       DisplayName = x.DisplayName
                                                   });

                // Users with a row on this dashboard whose SecuritySettingID is 2. A user with
                // several such rows appears once per row here, until the Union below.
                IQueryable<UserModel> userlist = from users in dataContext.Users
                                                 join fp in dataContext.DashboardPermissions
                                                  on users.UserID equals fp.UserID
                                                 where fp.SecuritySettingID == 2 && fp.DashboardConfigurationID == dashboardconfigurationId
                                                 select new UserModel()
                                                 {
                                                     UserID = users.UserID,
                                                     UserName = users.UserName,
                                                     DisplayName = users.DisplayName
                                                 };
                // Union becomes a SQL UNION, which drops rows whose three projected fields are
                // equal. Each user therefore appears once, even when both queries find them.
                IQueryable<UserModel> selectedlist = ls_s.Union(userlist);

                  // The single database round trip and the sort both happen here. Users with the
                  // same DisplayName come back in no fixed order.
                  return selectedlist.OrderBy(u => u.DisplayName).ToList();
            }
            catch (Exception ex)
            {
                // Logged with this method's path and then thrown again.
                ErrorLogHandling errhandle = new ErrorLogHandling();
                errhandle.SaveError("", "System", "DashboardPermissionRepository/GetUserAssignToDashboardConfiguration", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetUserAssignToDashboardConfiguration");
                throw ex;
            }
        }
        /// <summary>
        /// Method to get  Users list for Not in selected Dashboard configuration with some permission
        /// </summary>
        /// <param name="dashboardconfigurationId"></param>
        /// <returns></returns>
        public IList<UserModel> GetUserNotAssignToDashboardConfiguration(int dashboardconfigurationId)
        {
            // Returns each user with no row of any kind on this dashboard once, ordered by
            // DisplayName. Example: if dashboard 3 has rows only for users 5 and 9, every other
            // user is returned, including users with no permission rows anywhere.
            try
            {
                // The same deferred UserID subquery as in the assigned list. It is embedded in
                // both queries below and is not run on its own.
                IQueryable<int?> dashboardConfigurationPermissions = dataContext.DashboardPermissions.Where(dashboardconfigurationPermission =>
                                                                    dashboardconfigurationPermission.DashboardConfigurationID == dashboardconfigurationId).Select(dashboardconfigurationPermission =>
                                                                                                                 dashboardconfigurationPermission.UserID);



                // The negated Contains keeps only users whose ID is absent from this dashboard's
                // rows.
                IQueryable<User> ls = dataContext.Users.Where(users => !dashboardConfigurationPermissions.Contains(users.UserID));

                // Projects to UserModel so that this result can be unioned with the joined list
                // below.
                var ls_s = ls.Select(x => new UserModel()
                                                   {
                                                       UserID = x.UserID,
                                                       UserName = x.UserName,
                                                       DisplayName = x.DisplayName
                                                   });

                // This join is not limited to this dashboard. It takes users with a
                // SecuritySettingID 2 row on any dashboard, still excluding users who have a row
                // on this one.
                IQueryable<UserModel> userlist = from users in dataContext.Users
                                                 join cp in dataContext.DashboardPermissions
                                                  on users.UserID equals cp.UserID
                                                 where cp.SecuritySettingID == 2 && !dashboardConfigurationPermissions.Contains(users.UserID)
                                                 select new UserModel()
                                                 {
                                                     UserID = users.UserID,
                                                     UserName = users.UserName,
                                                     DisplayName = users.DisplayName
                                                 };

                // The UNION removes users found by both queries, and users repeated through
                // several joined rows.
                IQueryable<UserModel> selectedlist = ls_s.Union(userlist);

               
                 
                  // The whole query runs here, sorted by DisplayName.
                  return selectedlist.OrderBy(u => u.DisplayName).ToList();
            }
            catch (Exception ex)
            {
                // Logged with this method's path and then thrown again.
                ErrorLogHandling errhandle = new ErrorLogHandling();
                errhandle.SaveError("", "System", "DashboardPermissionRepository/GetUserNotAssignToDashboardConfiguration", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetUserNotAssignToDashboardConfiguration");
                throw ex;
            }
        }

        /// <summary>
        /// Method to get  Group list for in selected Dashboard configuration with some permission
        /// </summary>
        /// <param name="dashboardconfigurationId"></param>
        /// <returns></returns>
        public IList<GroupModel> GetGroupAssignToDashboardConfiguration(int dashboardconfigurationId)
        {
            // Returns each group referenced by a row on this dashboard once, ordered by GroupName.
            try
            {

                   // ToList runs this query at once, unlike the user methods, and the later query
                   // receives the in-memory list as constant values. The list also holds nulls
                   // from rows granted to a user or role.
                   List<int?> DashboardConfigurationPermissions =dataContext.DashboardPermissions.Where(dashboardConfigurationPermission =>
                                                                         dashboardConfigurationPermission.DashboardConfigurationID == dashboardconfigurationId).
                                                                         Select(dashboardConfigurationPermission => dashboardConfigurationPermission.GroupID).ToList();

                   // Contains over the local list is translated into an IN test on GroupID, so the
                   // size of the list sets the size of the SQL.
                   IQueryable<Group> ls = dataContext.Groups.Where(groups => DashboardConfigurationPermissions.Contains(groups.GroupID));

                   // Projects to GroupModel, reading only ID and name.
                   var ls_s = ls.Select(x => new GroupModel()
                                                   {
                                                       GroupID = x.GroupID,
                                                       GroupName = x.GroupName
                                                   });

                 // The join is restricted to this dashboard, so only a group with a qualifying
                 // row on this dashboard is included.
                 IQueryable<GroupModel> grouplist = from groups in  dataContext.Groups
                                                     join rp in dataContext.DashboardPermissions
                                                    on groups.GroupID equals rp.GroupID 
                                                       where rp.SecuritySettingID == 2 && rp.DashboardConfigurationID == dashboardconfigurationId
                                                    select new GroupModel()
                                                    {
                                                        GroupID = groups.GroupID,
                                                        GroupName = groups.GroupName
                                                    };

                  // The UNION compares GroupID and GroupName, so a group found by both queries or
                  // through several rows appears once.
                  IQueryable<GroupModel> selectedlist = ls_s.Union(grouplist);
                
                  // The second database round trip happens here, sorted by GroupName.
                  return selectedlist.OrderBy(g => g.GroupName).ToList();
            }
            catch (Exception ex)
            {
                // Logged with this method's path and then thrown again.
                ErrorLogHandling errhandle = new ErrorLogHandling();
                errhandle.SaveError("", "System", "DashboardPermissionRepository/GetGroupAssignToDashboardConfiguration", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetGroupAssignToDashboardConfiguration");
                throw ex;
            }
        }

        /// <summary>
        /// Method to get  Group list for Not in selected Dashboard configuration with some permission
        /// </summary>
        /// <param name="dashboardconfigurationId"></param>
        /// <returns></returns>
        public IList<GroupModel> GetGroupNotAssignToDashboardConfiguration(int dashboardconfigurationId)
        {
            // Returns each group with no row on this dashboard once, ordered by GroupName.
            // Example: if dashboard 3 has rows only for groups 2 and 4, every other group is
            // returned.
            try
            {
                 // Runs at once and yields the GroupIDs on this dashboard's rows, with nulls for
                 // rows granted to a user or role.
                 List<int?> dashboardConfigurationPermissiondatas = dataContext.DashboardPermissions.Where(dashboardConfigurationPermission =>
                                                                               dashboardConfigurationPermission.DashboardConfigurationID == dashboardconfigurationId).
                                                                               Select(dashboardConfigurationPermission => dashboardConfigurationPermission.GroupID).ToList();

                 // Keeps the groups whose ID is not in the local list.
                 IQueryable<Group> ls = dataContext.Groups.Where(groups => !dashboardConfigurationPermissiondatas.Contains(groups.GroupID));

                    // Projects to GroupModel so that the result can be unioned below.
                    var ls_s = ls.Select(x => new GroupModel()
                                                   {
                                                       GroupID = x.GroupID,
                                                       GroupName = x.GroupName
                                                   });

                  // Not limited to this dashboard: groups with a SecuritySettingID 2 row on any
                  // dashboard count, still excluding those with a row here.
                  IQueryable<GroupModel> grouplist = from groups in dataContext.Groups
                                                     join rp in dataContext.DashboardPermissions
                                                     on groups.GroupID equals rp.GroupID 
                                                     where rp.SecuritySettingID == 2 && !dashboardConfigurationPermissiondatas.Contains(groups.GroupID)
                                                     select new GroupModel()
                                                     {
                                                         GroupID = groups.GroupID,
                                                         GroupName = groups.GroupName
                                                     };
                  // The UNION drops groups found by both queries.
                  IQueryable<GroupModel> selectedlist = ls_s.Union(grouplist);
                  // Runs the combined query and sorts it by GroupName.
                  return selectedlist.OrderBy(g => g.GroupName).ToList();
            }
            catch (Exception ex)
            {
                // Logged with this method's path and then thrown again.
                ErrorLogHandling errhandle = new ErrorLogHandling();
                errhandle.SaveError("", "System", "DashboardPermissionRepository/GetGroupNotAssignToDashboardConfiguration", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetGroupNotAssignToDashboardConfiguration");
                throw ex;
            }
        }
        /// <summary>
        /// Method to get  Role list for in selected Dashboard configuration with some permission
        /// </summary>
        /// <param name="dashboardconfigurationId"></param>
        /// <returns></returns>
        public IList<RoleModel> GetRoleAssignToDashboardConfiguration(int dashboardconfigurationId)
        {
            // Returns each role referenced by a row on this dashboard once, ordered by RoleName.
            // Example: rows on dashboard 3 for roles 1 and 6 and for user 5 return roles 1 and 6.
            try
            {
                // Runs at once and yields the RoleIDs on this dashboard's rows, with nulls for
                // rows granted to a user or group.
                List<int?> dashboardConfigurationPermissiondatas = dataContext.DashboardPermissions.Where(dashboardConfigurationPermission =>
                                                                             dashboardConfigurationPermission.DashboardConfigurationID == dashboardconfigurationId).
                                                                             Select(dashboardConfigurationPermission => dashboardConfigurationPermission.RoleID).ToList();


                
                // Contains over the local list becomes an IN test on RoleID in the roles query.
                IQueryable<Role> ls = dataContext.Roles.Where(role => dashboardConfigurationPermissiondatas.Contains(role.RoleID));

                // Projects to RoleModel, reading only ID and name.
                var ls_s = ls.Select(x => new RoleModel()
                                                   {
                                                       RoleID = x.RoleID,
                                                       RoleName = x.RoleName
                                                   });

                // The join is restricted to this dashboard, so qualifying rows from other
                // dashboards do not count.
                IQueryable<RoleModel> rolelist = from role in dataContext.Roles
                                                 join rp in dataContext.DashboardPermissions
                                                 on role.RoleID equals rp.RoleID
                                                 where rp.SecuritySettingID == 2 && rp.DashboardConfigurationID == dashboardconfigurationId
                                                 select new RoleModel()
                                                 {
                                                     RoleID = role.RoleID,
                                                     RoleName = role.RoleName
                                                 };
                // The UNION compares RoleID and RoleName, so each role appears once.
                IQueryable<RoleModel> selectedlist = ls_s.Union(rolelist);
                  // Runs the combined query and sorts it by RoleName.
                  return selectedlist.OrderBy(r => r.RoleName).ToList();
            }
            catch (Exception ex)
            {
                // Logged with this method's path and then thrown again.
                ErrorLogHandling errhandle = new ErrorLogHandling();
                errhandle.SaveError("", "System", "DashboardPermissionRepository/GetRoleAssignToDashboardConfiguration", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetRoleAssignToDashboardConfiguration");
                throw ex;
            }
        }
        /// <summary>
        /// Method to get  Role list for Not in selected Dashboard configuration with some permission
        /// </summary>
        /// <param name="dashboardconfigurationId"></param>
        /// <returns></returns>
        public IList<RoleModel> GetRoleNotAssignToDashboardConfiguration(int dashboardconfigurationId)
        {
            // Returns each role with no row on this dashboard once, ordered by RoleName.
            try
            {

                 // Runs at once, the second of the two round trips this method makes, and yields
                 // the RoleIDs on this dashboard's rows.
                 List<int?> dashboardConfigurationPermissiondatas = dataContext.DashboardPermissions.Where(dashboardConfigurationPermission =>
                                                                               dashboardConfigurationPermission.DashboardConfigurationID == dashboardconfigurationId).
                                                                               Select(dashboardConfigurationPermission => dashboardConfigurationPermission.RoleID).ToList();

                // Keeps the roles whose ID is absent from that list.
                IQueryable<Role> ls = dataContext.Roles.Where(role => !dashboardConfigurationPermissiondatas.Contains(role.RoleID));

                var ls_s = ls.Select(x => new RoleModel()
                                                   {
                                                       RoleID = x.RoleID,
                                                       RoleName = x.RoleName
                                                   });

                // Not limited to this dashboard: roles with a SecuritySettingID 2 row on any
                // dashboard count, still excluding roles with a row here.
                IQueryable<RoleModel> rolelist = from role in dataContext.Roles
                                                 join rp in dataContext.DashboardPermissions
                                                 on role.RoleID equals rp.RoleID
                                                 where rp.SecuritySettingID == 2 && !dashboardConfigurationPermissiondatas.Contains(role.RoleID)
                                                 select new RoleModel()
                                                 {
                                                     RoleID =role.RoleID,
                                                     RoleName =role.RoleName
                                                 };

                // The UNION drops roles found by both queries or repeated through several joined
                // rows.
                IQueryable<RoleModel> selectedlist = ls_s.Union(rolelist);
                  // Runs the combined query and sorts it by RoleName.
                  return selectedlist.OrderBy(r => r.RoleName).ToList();
            }
            catch (Exception ex)
            {
                // Logged with this method's path and then thrown again.
                ErrorLogHandling errhandle = new ErrorLogHandling();
                errhandle.SaveError("", "System", "DashboardPermissionRepository/GetRoleNotAssignToDashboardConfiguration", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetRoleNotAssignToDashboardConfiguration");
                throw ex;
            }
        }


    }
}
