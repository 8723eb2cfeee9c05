/*
 * Stores and queries saved grid views and their permission assignments through the Entity
 * Framework context held in dataContext. Read methods project CustomView rows into CustomViewModel
 * objects. AddNewCustomView and UpdateCustomView write entities through the base AddNew and Update
 * helpers, then call the SetDefaultCustomview procedure when the view is flagged as default.
 * DeleteCustomView clears a found view's three child setting tables before removing the view row
 * itself. The six assign and not-assign queries split users, groups or roles into those with and
 * without a permission row for a view, merging in rows whose SecuritySettingID is 2. Most methods
 * log failures through ErrorLogHandling and rethrow, while the two write methods return 0 or false
 * on entity validation errors.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for saved grid views. It reads and writes CustomView rows and their child
    /// settings through the shared dataContext. It also answers which users, groups and roles do or
    /// do not hold a permission row for a view.
    /// </summary>
    public class CustomViewRepository : BaseRepository<CustomView, CalvoVioDBContext>, ICustomViewRepository
    {
        /// <summary>
        /// Get custom view by custom view id
        /// </summary>
        /// <param name="customviewId"></param>
        /// <returns>custom view, or null when no view has this id</returns>
        public CustomViewModel GetCustomViewByCustomViewID(int customviewId)
        {
            try
            {
                // The Select is translated to SQL, so only the listed columns are read and the
                // returned model is not tracked by the context. For example, an ID of 7 with no
                // matching row yields null, not an exception.
                return dataContext.CustomViews.Where(log => log.CustomViewID == customviewId)
                                              .Select(log => new CustomViewModel()
                                              {
                                                  CustomViewID = log.CustomViewID,
                                                  CustomViewName = log.CustomViewName,
                                                  SecurityKeyID = log.SecurityKeyID,
                                                  IsDefaultView = log.IsDefaultView,
                                                  CreatedUser = log.CreatedUser,
                                                  UpdatedUser = log.UpdatedUser,
                                                  CreatedAt = log.CreatedAt,
                                                  UpdatedAt = log.UpdatedAt,
                                                  IsRememberMultiSelect = log.IsRememberMultiSelect
                                              }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                // Each catch block in the read methods has this shape. It logs the stack trace and
                // message under a fixed location string, then rethrows so the caller still sees
                // the failure.
                var errorLogging = new ErrorLogHandling();
                errorLogging.SaveError(string.Empty, "System", "CustomViewRepository/GetCustomViewByCustomViewID",
                    ex.StackTrace.ToString(), ex.Message.ToString(),
                    "Error generating at Get Custom View By Custom View ID");
                // The same exception object goes back to the caller, so callers receive the
                // database or mapping error itself rather than a wrapper.
                throw ex;
            }
        }

        /// <summary>
        /// Get All custom view detailsS
        /// </summary>
        /// <returns>list of custom view</returns>
        public IList<CustomViewModel> GetAllCustomView(int moduleId)
        {
            List<CustomViewModel> customviewList;
            // The mapping below leaves CreatedUser, UpdatedUser, CreatedAt and UpdatedAt at their
            // defaults, so this list carries only the ID, name, key, default flag and multi-select
            // flag. Sorting is done by LINQ to Objects on the procedure's rows, so it uses the
            // current culture's string comparison rather than the database collation.
            try
            {



                // The stored procedure gets the session user and the module, so results depend on
                // who is logged in. The Where, Select and OrderBy below run in memory on the rows
                // it returns, not in SQL. Rows whose CustomViewPermissionId is 2 or 5 are dropped
                // before mapping.
                var result = dataContext.GetCustomViewPermissions.SqlQuery("GetAllCustomViewBySecurityKeyID @p0,@p1", SessionHelper.UserID, moduleId)
                                                   .Where(log => log.CustomViewPermissionId != 2 && log.CustomViewPermissionId != 5)
                                              .Select(log => new CustomViewModel()
                                              {
                                                  CustomViewID = log.CustomViewID,
                                                  CustomViewName = log.CustomViewName,
                                                  SecurityKeyID = log.SecurityKeyID,                                           
                                                  IsDefaultView = log.IsDefaultView,                                                                                                                                                                                                                                                         
                                                  IsRememberMultiSelect = log.IsRememberMultiSelect
                                              }).OrderBy(c => c.CustomViewName)
                                              .ToList();


                // ToList has already run the stored procedure to the end, so the caller gets a
                // complete in-memory list and no open reader.
                customviewList = result;
                return customviewList;
            }
            catch (Exception ex)
            {
                var errorLogging = new ErrorLogHandling();
                errorLogging.SaveError(string.Empty, "System", "CustomViewRepository/GetAllCustomView",
                    ex.StackTrace.ToString(), ex.Message.ToString(),
                    "Error generating at Get All Custom View");
                throw ex;
            }
        }

        /// <summary>
        /// Adding new customview
        /// </summary>
        /// <param name="customviewModel"></param>
        /// <returns>int -Custom ViewiD</returns>
        public int AddNewCustomView(CustomViewModel customviewModel)
        {
            try
            {
                // The entity is built field by field from the model. UpdatedAt is not set on
                // insert, so it keeps the entity's default until the first update.
                var customview = new CustomView();
                customview.CustomViewID = customviewModel.CustomViewID;
                customview.CustomViewName = customviewModel.CustomViewName;              
                // The SecurityKeyID copied here is the second argument passed to the default
                // procedure below.
                customview.SecurityKeyID = customviewModel.SecurityKeyID;                                      
                customview.IsDefaultView = customviewModel.IsDefaultView;               
                customview.CreatedUser = customviewModel.CreatedUser;                
                customview.UpdatedUser = customviewModel.UpdatedUser;               
                customview.IsRememberMultiSelect = customviewModel.IsRememberMultiSelect;
                // CreatedAt uses server local time, not UTC.
                customview.CreatedAt = DateTime.Now;             
            
                // AddNew comes from BaseRepository. The ID returned at the end is read from this
                // same entity object, so the caller receives whatever CustomViewID it holds after
                // this call.
                AddNew(customview);
                // Making the view the default is a separate database call made after the save. If
                // it fails, the new view is kept and the exception goes to the general catch
                // below.
                if (customviewModel.IsDefaultView == true && customviewModel.IsDefaultView != null)
                {
                    // The procedure reads customview.CustomViewID after AddNew has run, so this
                    // call must stay after the insert. It only runs when IsDefaultView is true;
                    // false and null both skip it. The == true test already rules out null, so the
                    // second check changes nothing.
                    dataContext.Database.ExecuteSqlCommand("dbo.SetDefaultCustomview @p0, @p1", customview.CustomViewID, customview.SecurityKeyID); 

                }

                // A successful save returns the entity's CustomViewID here. The validation path
                // below returns 0 instead, so 0 is the value that signals a validation failure.
                return customview.CustomViewID;
            }
            catch (DbEntityValidationException exc)
            {
                // The message starts empty. If EntityValidationErrors held no entries, the log
                // would get an empty description next to the exception's own message.
                string exceptionMessage = string.Empty;
                // Each entity that fails validation starts the message again, so the logged text
                // holds the header and property errors of the last entity in the list.
                foreach (var eve in exc.EntityValidationErrors)
                {
                    exceptionMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        // Each property error adds one line. For example, an entity with errors on
                        // CustomViewName and SecurityKeyID produces the header followed by two "-
                        // Property:" lines.
                        exceptionMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                // The collected validation details go into the last SaveError argument, where the
                // read methods put a fixed description.
                var errorLogging = new ErrorLogHandling();
                errorLogging.SaveError(string.Empty, "System", "CustomViewRepository/AddNewCustomView",
                    exc.StackTrace.ToString(), exc.Message.ToString(),
                    exceptionMessage);
                // Returning 0 instead of throwing means the caller only learns of a validation
                // failure from this value.
                return 0;
            }
            catch (Exception ex)
            {
                // Any other exception, including a failure of the default procedure, is passed on
                // without being logged here.
                throw ex;
            }
        }

        /// <summary>
        /// update custom view details
        /// </summary>
        /// <param name="customviewModel"></param>
        /// <returns></returns>
        public bool UpdateCustomView(CustomViewModel customviewModel)
        {
            try
            {
                // FirstOrDefault gives null when no view has this ID. The assignments below need a
                // row to exist.
                var customview = dataContext.CustomViews.FirstOrDefault(customviewobj => customviewobj.CustomViewID == customviewModel.CustomViewID);
                // Reassigning CustomViewID to the value just used in the lookup leaves it
                // unchanged. CreatedUser and CreatedAt are never touched, so the original creator
                // and creation time survive every update.
                customview.CustomViewID = customviewModel.CustomViewID;                              
                customview.CustomViewName = customviewModel.CustomViewName;
                customview.IsDefaultView = customviewModel.IsDefaultView;
                customview.SecurityKeyID = customviewModel.SecurityKeyID;
                customview.UpdatedUser = customviewModel.UpdatedUser;                                       
                customview.IsRememberMultiSelect = customviewModel.IsRememberMultiSelect;
                // Server local time is used, as for CreatedAt in AddNewCustomView.
                customview.UpdatedAt = DateTime.Now;
                Update(customview);
                // Same rule as on insert: the default procedure runs after the row is saved, and
                // only when IsDefaultView is true.
                if (customviewModel.IsDefaultView == true && customviewModel.IsDefaultView != null)
                {
                    dataContext.Database.ExecuteSqlCommand("dbo.SetDefaultCustomview @p0, @p1", customview.CustomViewID, customview.SecurityKeyID);
                }
                // true is returned whether or not the default procedure ran. A failure in that
                // procedure throws instead of returning false.
                return true;
            }
            catch (DbEntityValidationException exc)
            {
                // Builds the same message as the insert handler and overwrites it per entity in
                // the same way.
                string exceptionMessage = string.Empty;
                foreach (var eve in exc.EntityValidationErrors)
                {
                    exceptionMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        exceptionMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                var errorLogging = new ErrorLogHandling();
                errorLogging.SaveError(string.Empty, "System", "CustomViewRepository/UpdateCustomView",
                    exc.StackTrace.ToString(), exc.Message.ToString(),
                    exceptionMessage);
                // false means only a validation failure. A missing row makes the assignments above
                // throw, and that exception leaves through the general catch instead of becoming
                // false.
                return false;
            }
            catch (Exception ex)
            {
                // Rethrown without logging, so errors other than validation errors are recorded
                // only if a caller records them.
                throw ex;
            }
        }

        /// <summary>
        /// delete custom view details
        /// </summary>
        /// <param name="customviewId"></param>
        /// <returns></returns>
        public bool DeleteCustomView(int customviewId)
        {
            try
            {
                // GetBy comes from BaseRepository. The child tables are only touched when it finds
                // a view with this ID.
                var customView = GetBy(cv => cv.CustomViewID == customviewId);

                // Child rows are deleted before the view itself, so the parent row is never
                // removed while rows still point to its CustomViewID.
                if (customView != null)
                {
                    // ToList loads every setting row of the view before any is deleted, so the
                    // loop works on a fixed list rather than on a query that is still being read.
                    var customViewSettings = dataContext.CustomViewSettings.Where(cvs => cvs.CustomViewID == customviewId).ToList();
                    if (customViewSettings != null)
                    {
                        foreach (CustomViewSetting customViewSetting in customViewSettings)
                        {
                            // Marking the entry Deleted queues the delete for this tracked row,
                            // and the SaveChanges that follows sends it.
                            dataContext.Entry(customViewSetting).State = EntityState.Deleted;
                            // SaveChanges runs once per row, so each delete is its own database
                            // call. If one fails partway, rows already deleted stay deleted.
                            dataContext.SaveChanges();
                        }
                    }

                    // Column settings are cleared the same way, with each row marked Deleted and
                    // saved on its own.
                    var customViewColumnSettings = dataContext.CustomViewColumnSettings.Where(cvcs => cvcs.CustomViewID == customviewId).ToList();
                    if (customViewColumnSettings != null)
                    {
                        foreach (CustomViewColumnSetting customViewColumnSetting in customViewColumnSettings)
                        {
                            dataContext.Entry(customViewColumnSetting).State = EntityState.Deleted;
                            dataContext.SaveChanges();
                        }
                    }


                    // Conditional formatting rows come last among the children. For example, a
                    // view with 3 settings, 4 column settings and 2 formatting rows causes 9
                    // separate SaveChanges calls before the view itself is deleted.
                    var customViewConditionalFormatting = dataContext.CustomViewConditionalFormattings.Where(cvcf => cvcf.CustomViewID == customviewId).ToList();
                    if (customViewConditionalFormatting != null)
                    {
                        foreach (CustomViewConditionalFormatting cvConditionalFormatting in customViewConditionalFormatting)
                        {
                            dataContext.Entry(cvConditionalFormatting).State = EntityState.Deleted;
                            dataContext.SaveChanges();
                        }
                    }
                    // The view row goes last, after all three child tables have been cleared.
                    Delete(customView);
                }
                // An ID with no view is not an error. Nothing is deleted and true is still
                // returned, so true does not prove that a row existed.
                return true;
            }
            catch (Exception ex)
            {
                // Failures from a child delete or from the final Delete are logged and rethrown.
                // By then some child tables may already be empty while the view row remains.
                var errorLogging = new ErrorLogHandling();
                errorLogging.SaveError(string.Empty, "System", "CustomViewRepository/DeleteCustomView",
                                       ex.StackTrace.ToString(), ex.Message.ToString(),
                                       "Error generating at Delete Custom View");
                throw ex;
            }
        }

        /// <summary>
        /// To check the customview name exists or not
        /// </summary>
        /// <param name="customviewId"></param>
        /// <param name="securitykeyId"></param>
        /// <param name="customviewName"></param>
        /// <returns>bool</returns>
        public bool IsCustomViewNameExists(int customviewId, int securitykeyId, string customviewName)
        {


            try
            {
                // Excluding the view's own ID lets an existing view keep its current name on
                // update without being reported as a duplicate. For example, if view 5 is named
                // Sales under key 3, the call (5, 3, "Sales") gives false, while (8, 3, "Sales")
                // gives true. The name comparison runs in SQL, so case and trailing-space rules
                // come from the database collation.
                return GetifAny(cv => cv.CustomViewID != customviewId && cv.SecurityKeyID == securitykeyId && cv.CustomViewName== customviewName);
            }

            catch (Exception ex)
            {
                var errorLogging = new ErrorLogHandling();
                errorLogging.SaveError(string.Empty, "System", "CustomViewRepository/IsCustomViewNameExists",
                                       ex.StackTrace.ToString(), ex.Message.ToString(),
                                        "Error generating at Is Custom View Name Exists or Not");
                throw ex;
            }
        }

        /// <summary>
        /// To get all col. name of current module
        /// </summary>
        /// <param name="moduleId"></param>
        /// <returns></returns>
        public IList<ModuleColumnModel> GetAllCustomViewColumnNameByModuleID(int moduleId)
        {
            List<ModuleColumnModel> customViewFilters;
            try
            {
                // Only the query is built here. Nothing is read until ToList below, and the
                // ordering becomes part of the same SQL statement.
                var moduleColumns = dataContext.ModuleColumns.Where(module => module.ModuleID == moduleId).Select(m=>new ModuleColumnModel(){

                        ModuleColumnID = m.ModuleColumnID,
                       ModuleID = m.ModuleID,
                      ColumnName = m.ColumnName,
                     ColumnDataType = m.ColumnDataType,
                      CreatedUser = m.CreatedUser,
                      UpdatedUser =m.UpdatedUser,
                      CreatedAt = m.CreatedAt,
                      UpdatedAt =m.UpdatedAt
                    });

                // Ordering happens in SQL. For example, columns named Zip and Amount come back as
                // Amount, then Zip. A module with no columns gives an empty list, not null.
                customViewFilters = moduleColumns.OrderBy(m => m.ColumnName).ToList();
                return customViewFilters;
            }
            catch (Exception ex)
            {
                var errorLogging = new ErrorLogHandling();
                errorLogging.SaveError(string.Empty, "System", "CustomViewRepository/GetAllCustomViewColumnNameByModuleID",
                    ex.StackTrace.ToString(), ex.Message.ToString(),
                    "Error generating at Get All Custom View Column Name By Module ID");
                throw ex;
            }
        }

        /// <summary>
        /// To get the list of user assign to custom view
        /// </summary>
        /// <param name="customviewID"></param>
        /// <returns>list of user</returns>
        public IList<UserModel> GetUserAssignToCustomView(int customviewID)
        {
            List<UserModel> userList;
            try
            {
                // Unlike the group and role versions, this stays an IQueryable. Contains therefore
                // becomes a subquery in the same SQL statement instead of a list sent as
                // parameters.
                var customViewPermissions =dataContext.CustomViewPermissions.Where(customviewPermission => customviewPermission.CustomViewID == customviewID)
                                               .Select(customviewPermission => customviewPermission.UserID);
                // The first set holds every user with any permission row for this view. The second
                // joins users to rows of the same view whose SecuritySettingID is 2. Union removes
                // duplicates by ID, name and display name, so a user with several rows appears
                // once, and the whole result is sorted by DisplayName in one database query.
                var result = dataContext.Users.Where(users => customViewPermissions.Contains(users.UserID))
                                                .Select(users => new UserModel()
                                                {
                                                    UserID = users.UserID,
                                                    UserName = users.UserName,
                                                    DisplayName = users.DisplayName
                                                }).Union(dataContext.Users.Join(dataContext.CustomViewPermissions,
                                               users => users.UserID,
                                               cp => cp.UserID,
                                               (users, cp) => new { users, cp })
                                                       .Where(cp => cp.cp.SecuritySettingID == 2 && cp.cp.CustomViewID == customviewID)
                                                       .Select(users => new UserModel()
                                                       {
                                                           UserID = users.users.UserID,
                                                           UserName = users.users.UserName,
                                                           DisplayName = users.users.DisplayName
                                                       })).OrderBy(u => u.DisplayName)
                                                .ToList();
                // An empty list, never null, comes back when the view has no permission rows.
                userList = result;
                return userList;
            }
            catch (Exception ex)
            {
                var errorLogging = new ErrorLogHandling();
                errorLogging.SaveError(string.Empty, "System", "CustomViewRepository/GetUserAssignToCustomView",
                    ex.StackTrace.ToString(), ex.Message.ToString(),
                    "Error generating at Get User Assign To Custom View");
                throw ex;
            }
        }

        /// <summary>
        /// To get the list of group assigned to custom view
        /// </summary>
        /// <param name="customviewID"></param>
        /// <returns>list of group</returns>
        public IList<GroupModel> GetGroupAssignToCustomView(int customviewID)
        {
            List<GroupModel> groupList;
            try
            {
                // ToList runs this query on its own and fetches the GroupIDs before the main
                // query, so this method makes two database round trips where the user version
                // makes one.
                var customViewPermissions = dataContext.CustomViewPermissions.Where(customviewPermission => customviewPermission.CustomViewID
                                                                                  == customviewID)
                                               .Select(customviewPermission => customviewPermission.GroupID).ToList();

                // Groups named in the fetched list are unioned with groups joined to this view's
                // SecuritySettingID 2 rows, deduplicated and sorted by GroupName. A view with no
                // permission rows gives an empty list.
                var result = dataContext.Groups.Where(groups => customViewPermissions.Contains(groups.GroupID))
                                                .Select(groups => new GroupModel()
                                                {
                                                    GroupID = groups.GroupID,
                                                    GroupName = groups.GroupName
                                                }).Union(dataContext.Groups.Join(dataContext.CustomViewPermissions,
                                               groups => groups.GroupID,
                                               rp => rp.GroupID,
                                               (groups, rp) => new { groups, rp })
                                                       .Where(rp => rp.rp.SecuritySettingID == 2 && rp.rp.CustomViewID == customviewID)
                                                       .Select(groups => new GroupModel()
                                                       {
                                                           GroupID = groups.groups.GroupID,
                                                           GroupName = groups.groups.GroupName
                                                       })).OrderBy(g => g.GroupName)
                                                .ToList();
                groupList = result;
                return groupList;

            }

            catch (Exception ex)
            {
                var errorLogging = new ErrorLogHandling();
                errorLogging.SaveError(string.Empty, "System", "CustomViewRepository/GetGroupAssignToCustomView",
                    ex.StackTrace.ToString(), ex.Message.ToString(),
                    "Error generating at Get Group Assign To Custom View");
                throw ex;
            }
        }

        /// <summary>
        /// To get the list of role assigned to custom view
        /// </summary>
        /// <param name="customviewID"></param>
        /// <returns>list of role</returns>
        public IList<RoleModel> GetRoleAssignToCustomView(int customviewID)
        {
            List<RoleModel> roleList;
            try
            {
                // RoleIDs are read into memory first, in the same two-step way as the group
                // version.
                var customViewPermissions = dataContext.CustomViewPermissions.Where(customviewPermission => customviewPermission.CustomViewID
                                                                                  == customviewID)
                                               .Select(customviewPermission => customviewPermission.RoleID).ToList();

                // For example, if the view's rows name roles 4 and 9, each is returned once,
                // sorted by RoleName, even when role 4 also sits on a row with SecuritySettingID
                // 2.
                var result = dataContext.Roles.Where(role => customViewPermissions.Contains(role.RoleID))
                                                .Select(role => new RoleModel()
                                                {
                                                    RoleID = role.RoleID,
                                                    RoleName = role.RoleName
                                                }).Union(dataContext.Roles.Join(dataContext.CustomViewPermissions,
                                               role => role.RoleID,
                                               rp => rp.RoleID,
                                               (role, rp) => new { role, rp })
                                                       .Where(rp => rp.rp.SecuritySettingID == 2 && rp.rp.CustomViewID == customviewID)
                                                       .Select(role => new RoleModel()
                                                       {
                                                           RoleID = role.role.RoleID,
                                                           RoleName = role.role.RoleName
                                                       })).OrderBy(r => r.RoleName)
                                                .ToList();
                roleList = result;
                return roleList;

            }
            catch (Exception ex)
            {
                var errorLogging = new ErrorLogHandling();
                errorLogging.SaveError(string.Empty, "System", "CustomViewRepository/GetRoleAssignToCustomView",
                    ex.StackTrace.ToString(), ex.Message.ToString(),
                    "Error generating at Get Role Assign To Custom View");
                throw ex;
            }
        }

        /// <summary>
        /// To get the list of user not assign to  custom view
        /// </summary>
        /// <param name="customviewID"></param>
        /// <returns> list of user</returns>
        public IList<UserModel> GetUserNotAssignToCustomView(int customviewID)
        {
            List<UserModel> userList;
            try
            {
                // This stays an IQueryable, so both halves of the union below embed it as the same
                // subquery.
                var customViewPermissions = dataContext.CustomViewPermissions.Where(customviewPermission => customviewPermission.CustomViewID
                                                                                == customviewID)
                                               .Select(customviewPermission => customviewPermission.UserID);


                // The negated Contains runs as a subquery. Rows where UserID is null are part of
                // that subquery, and this affects how NOT IN is evaluated in SQL.
                var result = dataContext.Users.Where(users => !customViewPermissions.Contains(users.UserID))
                                        .Select(users => new UserModel()
                                        {
                                            UserID = users.UserID,
                                            UserName = users.UserName,
                                            DisplayName = users.DisplayName,
                                        }).Union(dataContext.Users.Join(dataContext.CustomViewPermissions,
                                        users => users.UserID,
                                        cp => cp.UserID,
                                        (users, cp) => new { users, cp })
                                                .Where(cp => cp.cp.SecuritySettingID == 2 && !customViewPermissions.Contains(cp.users.UserID))
                                                .Select(users => new UserModel()
                                                {
                                                    UserID = users.users.UserID,
                                                    UserName = users.users.UserName,
                                                    DisplayName = users.users.DisplayName
                                                })).OrderBy(u => u.DisplayName)
                        .ToList();
                // The list holds users with no permission row on this view, plus users who hold a
                // SecuritySettingID 2 row on any view and also lack a row on this one. Union
                // collapses a user found by both halves into one entry, sorted by DisplayName.
                userList = result;
                return userList;
            }
            catch (Exception ex)
            {
                var errorLogging = new ErrorLogHandling();
                errorLogging.SaveError(string.Empty, "System", "CustomViewRepository/GetUserNotAssignToCustomView",
                    ex.StackTrace.ToString(), ex.Message.ToString(),
                    "Error generating at Get User Not Assign To Custom View");
                throw ex;
            }
        }
        

        /// <summary>
        /// To get the list of group not assign to custom view
        /// </summary>
        /// <param name="customviewID"></param>
        /// <returns>list of group</returns>
        public IList<GroupModel> GetGroupNotAssignToCustomView(int customviewID)
        {
            List<GroupModel> groupList;
            try
            {
                // When the view has no permission rows, this list is empty, the negated Contains
                // below keeps every group, and every group is returned.
                var customViewPermissions = dataContext.CustomViewPermissions.Where(customviewPermission => customviewPermission.CustomViewID
                                                                                   == customviewID)
                                                .Select(customviewPermission => customviewPermission.GroupID).ToList();

                // customViewPermissions is an in-memory list, so the query sends its values into
                // SQL as parameters.
                var result = dataContext.Groups.Where(groups => !customViewPermissions.Contains(groups.GroupID))
                                            .Select(groups => new GroupModel()
                                            {
                                                GroupID = groups.GroupID,
                                                GroupName = groups.GroupName
                                            }).Union(dataContext.Groups.Join(dataContext.CustomViewPermissions,
                                           groups => groups.GroupID,
                                           rp => rp.GroupID,
                                           (groups, rp) => new { groups, rp })
                                                        .Where(rp => rp.rp.SecuritySettingID == 2 && !customViewPermissions.Contains(rp.groups.GroupID))
                                                        .Select(groups => new GroupModel()
                                                        {
                                                            GroupID = groups.groups.GroupID,
                                                            GroupName = groups.groups.GroupName
                                                        })).OrderBy(g => g.GroupName)
                                            .ToList();
                // The list holds groups absent from the view's rows, plus groups on a
                // SecuritySettingID 2 row of any view that are also absent. Union keeps one entry
                // per group, sorted by GroupName.
                groupList = result;
                return groupList;

            }

            catch (Exception ex)
            {
                var errorLogging = new ErrorLogHandling();
                errorLogging.SaveError(string.Empty, "System", "CustomViewRepository/GetGroupNotAssignToCustomView",
                    ex.StackTrace.ToString(), ex.Message.ToString(),
                    "Error generating at Get Group Not Assign To Custom View");
                throw ex;
            }
        }

        /// <summary>
        ///To get the list of role not assign to custom view
        /// </summary>
        /// <param name="customviewID"></param>
        /// <returns>list of role</returns>
        public IList<RoleModel> GetRoleNotAssignToCustomView(int customviewID)
        {
            List<RoleModel> roleList;
            try
            {
                // RoleIDs are read into memory first, as in the group version, so the next query
                // gets them as parameters.
                var customViewPermissions = dataContext.CustomViewPermissions.Where(customviewPermission => customviewPermission.CustomViewID
                                                                                 == customviewID)
                                                .Select(customviewPermission => customviewPermission.RoleID).ToList();

                // For example, if roles 1, 2 and 3 exist and the view's rows name only role 2,
                // roles 1 and 3 are returned, sorted by RoleName. A role that also sits on a
                // SecuritySettingID 2 row elsewhere still appears only once.
                var result = dataContext.Roles.Where(role => !customViewPermissions.Contains(role.RoleID))
                                            .Select(role => new RoleModel()
                                            {
                                                RoleID = role.RoleID,
                                                RoleName = role.RoleName
                                            }).Union(dataContext.Roles.Join(dataContext.CustomViewPermissions,
                                           role => role.RoleID,
                                           rp => rp.RoleID,
                                           (role, rp) => new { role, rp })
                                                        .Where(rp => rp.rp.SecuritySettingID == 2 && !customViewPermissions.Contains(rp.role.RoleID))
                                                        .Select(role => new RoleModel()
                                                        {
                                                            RoleID = role.role.RoleID,
                                                            RoleName = role.role.RoleName
                                                        })).OrderBy(r => r.RoleName)
                                            .ToList();
                roleList = result;
                return roleList;

            }

            catch (Exception ex)
            {
                var errorLogging = new ErrorLogHandling();
                errorLogging.SaveError(string.Empty, "System", "CustomViewRepository/GetRoleNotAssignToCustomView",
                    ex.StackTrace.ToString(), ex.Message.ToString(),
                    "Error generating at Get Role Not Assign To Custom View");
                throw ex;
            }
        }

        /// <summary>
        /// Get All custom view details by securitykey id ordered by name
        /// </summary>
        /// <returns>list of custom view</returns>
        public IList<CustomViewModel> GetAllCustomViewDetailsBySecurityID(int moduleId)
        {
            // Unlike GetAllCustomView, this reads CustomViews directly rather than through the
            // stored procedure. It therefore ignores the session user, applies no permission
            // filter, maps the audit fields too and sorts by CustomViewName in SQL.
            List<CustomViewModel> customviewList;
            try
            {               

                // The moduleId argument is compared with SecurityKeyID, so callers must pass a
                // security key value here.
                var moduleCheck = dataContext.CustomViews.Where(log => log.SecurityKeyID == moduleId)
                                              .Select(log => new CustomViewModel()
                                              {
                                                  CustomViewID = log.CustomViewID,
                                                  CustomViewName = log.CustomViewName,  
                                                  SecurityKeyID = log.SecurityKeyID,                                            
                                                  IsDefaultView = log.IsDefaultView,
                                                  CreatedUser =log.CreatedUser,
                                                  UpdatedUser = log.UpdatedUser,
                                                  CreatedAt = log.CreatedAt,
                                                  UpdatedAt = log.UpdatedAt,
                                                  IsRememberMultiSelect = log.IsRememberMultiSelect
                                              }).OrderBy(c => c.CustomViewName)
                                              .ToList();
                // An empty list, not null, comes back when no view carries this key.
                customviewList = moduleCheck;
                return customviewList;
            }
            catch (Exception ex)
            {
                // Logged under this method's own location string before rethrowing, like the other
                // read methods.
                var errorLogging = new ErrorLogHandling();
                errorLogging.SaveError(string.Empty, "System", "CustomViewRepository/GetAllCustomViewDetailsBySecurityID",
                    ex.StackTrace.ToString(), ex.Message.ToString(),
                   "Error generating at Get All Custom View Details By Security ID");
                throw ex;
            }
        }
    }
}
