/*
 * Reads and writes chart definitions through the Entity Framework context inherited from
 * BaseRepository, and lists which users, groups and roles are or are not attached to a chart
 * through its permission rows. Single-chart and per-key lists query FlexCharts directly and copy
 * columns into FlexChartModel. The full listing and the per-user listing instead run stored
 * procedures through SqlQuery, then shape and sort the rows in memory. Most methods log any caught
 * exception through ErrorLogHandling and rethrow it. Add and update log only entity validation
 * failures, turning them into a 0 or false result, and rethrow other exceptions without logging.
 * The per-user listing reads the current user ID from SessionHelper, so it needs that session
 * value set before it is called.
 */
using System;
using System.Linq;
using CalvoVio.ErrorHanddling;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using System.Collections.Generic;
using System.Data.Entity.Core;
using System.Data.Entity.Infrastructure;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System.Data.Entity;
using CalvoVio.Model.Helper;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for FlexChart rows, with CalvoVioDBContext as the context type; dataContext and
    /// the AddNew, Update, Delete, GetBy and GetifAny helpers used below come from BaseRepository.
    /// </summary>
    public class FlexChartRepository : BaseRepository<FlexChart, CalvoVioDBContext>, IFlexChartRepository
    {
        // Implements IFlexChartRepository

        public FlexChartModel GetFlexChartByFlexChartID(int flexchartId)
        {
            try
            {
                // The projection is translated into SQL, so only the listed columns are read.
                // SecurityKeyName and FlexChartTypeName stay null here, because only the procedure
                // used by GetAllFlexChart returns them.
                var query = from flexchart in dataContext.FlexCharts
                        where flexchart.FlexChartID == flexchartId
                        select new FlexChartModel
                        {
                            FlexChartID = flexchart.FlexChartID,
                            FlexChartTitle = flexchart.FlexChartTitle,
                            IsActive = flexchart.IsActive,
                            SecurityKeyID = flexchart.SecurityKeyID,
                            FlexChartTypeID = flexchart.FlexChartTypeID,
                            ChartQueryData = flexchart.ChartQueryData,
                            CreatedAt = flexchart.CreatedAt,
                            CreatedUser = flexchart.CreatedUser,
                            UpdatedAt = flexchart.UpdatedAt,
                            UpdatedUser = flexchart.UpdatedUser
                        };
                // FirstOrDefault gives null when no row has this ID, so callers must check for
                // null rather than expect an exception.
                FlexChartModel flexchartModel = query.FirstOrDefault();
                return flexchartModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                // The method path and message are recorded before the exception is rethrown, so
                // callers still see the failure after it is logged.
                error.SaveError("", "System", "FlexChartRepository/GetFlexChartByFlexChartID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Flex Chart By Flex Chart ID");
                throw ex;
            }
        }

        public IList<FlexChartModel> GetAllFlexChart()
        {
            try
            {
                // SqlQuery sends the procedure name as raw SQL and materializes each row as a
                // FlexChartDataWithSecurityNames entity. The Select and the OrderBy by
                // SecurityKeyID then run in memory with LINQ to Objects, not in the database.
                // OrderBy is stable, so rows with the same SecurityKeyID keep the order the
                // procedure returned.
                List<FlexChartModel> lstFlexChart = dataContext.FlexChartDataWithSecurityNames.SqlQuery("GetAllFlexChartDetails").Select(flexchart => new FlexChartModel
                {
                    FlexChartID = flexchart.FlexChartID,
                    FlexChartTitle = flexchart.FlexChartTitle,
                    IsActive = flexchart.IsActive,
                    SecurityKeyID = flexchart.SecurityKeyID,
                    SecurityKeyName = flexchart.SecurityKeyName,
                    FlexChartTypeID = flexchart.FlexChartTypeID,
                    FlexChartTypeName = flexchart.FlexChartTypeName,
                    ChartQueryData = flexchart.ChartQueryData,
                    CreatedAt = flexchart.CreatedAt,
                    CreatedUser = flexchart.CreatedUser,
                    UpdatedAt = flexchart.UpdatedAt,
                    UpdatedUser = flexchart.UpdatedUser
                }).OrderBy(f => f.SecurityKeyID).ToList();
                return lstFlexChart;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FlexChartRepository/GetAllFlexChart", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Flex Chart");
                throw ex;
            }
        }

        /// <summary>
        /// Returns the chart ID held by the entity after AddNew, or 0 when entity validation fails,
        /// so callers must treat 0 as failure. Other exceptions are rethrown without being logged
        /// here.
        /// </summary>
        public int AddNewFlexChart(FlexChartModel flexchartModel)
        {
            try
            {
                FlexChart flexchart = new FlexChart();
                flexchart.FlexChartID = flexchartModel.FlexChartID;
                flexchart.FlexChartTitle = flexchartModel.FlexChartTitle;
                flexchart.ChartQueryData = flexchartModel.ChartQueryData;
                flexchart.FlexChartTypeID = flexchartModel.FlexChartTypeID;
                flexchart.SecurityKeyID = flexchartModel.SecurityKeyID;
                flexchart.IsActive = flexchartModel.IsActive;
                flexchart.CreatedUser = flexchartModel.CreatedUser;
                flexchart.UpdatedUser = flexchartModel.UpdatedUser;
                // CreatedAt is stamped with the server's local time and ignores any value in the
                // model. UpdatedAt is not set on insert.
                flexchart.CreatedAt = System.DateTime.Now;

                AddNew(flexchart);
                // The ID is read after AddNew returns, so it is whatever AddNew has left in the
                // entity's key.
                return flexchart.FlexChartID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // The logged text is built from each failed entry's type name and state plus one
                // line per property error. For example, one entry with two failed properties
                // yields a header line followed by two lines starting with "- Property:".
                var errorMessages = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessages += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FlexChartRepository/AddNewFlexChart", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                // Returning 0 instead of throwing means a validation failure reaches the caller
                // only through this value and the error log.
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Overwrites the editable fields of an existing chart and returns true, or false after
        /// logging a validation failure. CreatedUser and CreatedAt are never touched, so the
        /// original creator and creation time are kept.
        /// </summary>
        public bool UpdateFlexChart(FlexChartModel flexchartModel)
        {
            try
            {
                // Loads the tracked entity that Update then saves. The chart must exist: a missing
                // ID leaves flexchart null, and the next assignment throws NullReferenceException,
                // which the last catch rethrows without logging.
                FlexChart flexchart = dataContext.FlexCharts.Where(flexchartobj => flexchartobj.FlexChartID == flexchartModel.FlexChartID).FirstOrDefault();
                flexchart.FlexChartID = flexchartModel.FlexChartID;
                flexchart.FlexChartTitle = flexchartModel.FlexChartTitle;
                flexchart.ChartQueryData = flexchartModel.ChartQueryData;
                flexchart.SecurityKeyID = flexchartModel.SecurityKeyID;
                flexchart.FlexChartTypeID = flexchartModel.FlexChartTypeID;
                flexchart.IsActive = flexchartModel.IsActive;
                flexchart.UpdatedUser = flexchartModel.UpdatedUser;
                // UpdatedAt uses the server's local time and ignores any value sent in the model.
                flexchart.UpdatedAt = System.DateTime.Now;

                Update(flexchart);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                var errorMessages = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessages += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FlexChartRepository/UpdateFlexChart", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                // As in AddNewFlexChart, validation failures are logged and reported as false
                // rather than thrown.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns false when no chart has the ID and true after deleting a found one. Exceptions
        /// from the lookup or from Delete are logged and rethrown.
        /// </summary>
        public bool DeleteFlexChart(int flexchartId)
        {
            try
            {
                // The null check below depends on GetBy yielding null when nothing matches.
                FlexChart flexchart = GetBy(fc => fc.FlexChartID == flexchartId);
                if (flexchart != null)
                {
                    Delete(flexchart);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FlexChartRepository/DeleteFlexChart", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Flex Chart");
                throw ex;
            }
        }

        /// <summary>
        /// Returns true when a different chart already uses the title, so one check serves both add
        /// and edit. Example: if chart 5 is titled "Sales", (5, "Sales") gives false because chart
        /// 5 itself is excluded, while (0, "Sales") gives true.
        /// </summary>
        public bool IsFlexChartExists(int flexchartId, string flexChartTitle)
        {
            try
            {
                // The ID inequality lets a chart being edited keep its own title without being
                // counted as a duplicate.
                return GetifAny(fc => fc.FlexChartID != flexchartId && fc.FlexChartTitle == flexChartTitle);
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FlexChartRepository/IsFlexChartExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Flex Chart Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Lists only active charts for one security key.
        /// </summary>
        public IList<FlexChartModel> GetAllFlexChartBySecurityId(int securityId)
        {
            try
            {
                // Filtering and sorting by title both run in SQL, because OrderBy is applied to
                // the query before ToList materializes it.
                var lstFLexChart = (from flexchart in dataContext.FlexCharts
                                    where flexchart.SecurityKeyID == securityId && flexchart.IsActive == true
                                    select new FlexChartModel
                                    {
                                        FlexChartID = flexchart.FlexChartID,
                                        FlexChartTitle = flexchart.FlexChartTitle,
                                        IsActive = flexchart.IsActive,
                                        SecurityKeyID = flexchart.SecurityKeyID,
                                        FlexChartTypeID = flexchart.FlexChartTypeID,
                                        ChartQueryData = flexchart.ChartQueryData,
                                        CreatedAt = flexchart.CreatedAt,
                                        CreatedUser = flexchart.CreatedUser,
                                        UpdatedAt = flexchart.UpdatedAt,
                                        UpdatedUser = flexchart.UpdatedUser
                                    }).OrderBy(fc => fc.FlexChartTitle).ToList();
                return lstFLexChart;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FlexChartRepository/GetAllFlexChartBySecurityId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Flex Chart By SecurityId");
                throw ex;
            }
        }
        /// <summary>
        /// Builds the users attached to the chart as the union of two queries, sorted by
        /// DisplayName.
        /// </summary>
        public IList<UserModel> GetUserAssignToFlexChart(int flexchartID)
        {
            try
            {
                // This query is not materialized, so Entity Framework folds it into the user query
                // as a subquery. The whole method then runs as one SQL statement at ToList.
                var flexchartPermissions = (from flexchartPermission in dataContext.FlexChartPermissions
                                            where flexchartPermission.FlexChartID == flexchartID
                                            select flexchartPermission.UserID);

                // Keeps users whose ID appears in any permission row of this chart, whatever that
                // row's SecuritySettingID.
                var userQuery = from users in dataContext.Users
                            where flexchartPermissions.Contains(users.UserID)
                            select new UserModel
                            {
                                UserID = users.UserID,
                                UserName = users.UserName,
                                DisplayName = users.DisplayName
                            };

                // This set holds every user that has a permission row with SecuritySettingID 2
                // on this chart, and Union adds it to the result.
                var users1 = from users in dataContext.Users
                             join fp in dataContext.FlexChartPermissions on (int?)users.UserID equals fp.UserID
                             where fp.SecuritySettingID == 2 && fp.FlexChartID == flexchartID
                             select new UserModel
                             {
                                 UserID = users.UserID,
                                 UserName = users.UserName,
                                 DisplayName = users.DisplayName
                             };

                // Union becomes SQL UNION, which drops rows with identical UserID, UserName and
                // DisplayName. For example, a user with a SecuritySettingID 2 row on this chart
                // matches both queries but is returned once.
                List<UserModel> lstUsers = userQuery.Union(users1).OrderBy(fc => fc.DisplayName).ToList();
                return lstUsers;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FlexChartRepository/GetUserAssignToFlexChart", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Assign To Flex Chart");
                throw ex;
            }
        }

        /// <summary>
        /// Lists users with no permission row for this chart, sorted by DisplayName, as the
        /// counterpart of GetUserAssignToFlexChart.
        /// </summary>
        public IList<UserModel> GetUserNotAssignToFlexChart(int flexchartID)
        {
            try
            {
                var flexchartPermissions = (from flexchartPermission in dataContext.FlexChartPermissions
                                            where flexchartPermission.FlexChartID == flexchartID
                                            select flexchartPermission.UserID);

                // The negated Contains against the unmaterialized subquery becomes a negated
                // subquery filter in the same SQL statement.
                var userQuery = from users in dataContext.Users
                            where !flexchartPermissions.Contains(users.UserID)
                            select new UserModel
                            {
                                UserID = users.UserID,
                                UserName = users.UserName,
                                DisplayName = users.DisplayName
                            };

                // The join yields one row per matching SecuritySettingID 2 permission row on any
                // chart. A user with three such rows appears three times here, until Union removes
                // the duplicates.
                var users1 = from users in dataContext.Users
                             join cp in dataContext.FlexChartPermissions on (int?)users.UserID equals cp.UserID
                             where cp.SecuritySettingID == 2 && !flexchartPermissions.Contains(users.UserID)
                             select new UserModel
                             {
                                 UserID = users.UserID,
                                 UserName = users.UserName,
                                 DisplayName = users.DisplayName
                             };

                // The second query keeps only users with no permission row for this chart, so the
                // Union cannot add back users that the negated query left out.
                List<UserModel> lstUsers = userQuery.Union(users1).OrderBy(fc => fc.DisplayName).ToList();
                return lstUsers;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FlexChartRepository/GetUserNotAssignToFlexChart", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Not Assign To Flex Chart");
                throw ex;
            }
        }

        /// <summary>
        /// Same pattern as the user lists, applied to groups and sorted by GroupName.
        /// </summary>
        public IList<GroupModel> GetGroupAssignToFlexChart(int flexchartID)
        {
            try
            {
                // ToList runs this query at once, and the group IDs are sent back in the next
                // query as a constant IN list. This method therefore makes two database round
                // trips, unlike the user version.
                var flexchartPermissions = (from flexchartPermission in dataContext.FlexChartPermissions
                                            where flexchartPermission.FlexChartID == flexchartID
                                            select flexchartPermission.GroupID).ToList();

                // Keeps groups whose ID occurs in any permission row of this chart. Contains on
                // the in-memory list becomes an IN clause with the IDs as constants, so the list
                // grows with the chart's permission rows.
                var groupQuery = from groups in dataContext.Groups
                             where flexchartPermissions.Contains(groups.GroupID)
                             select new GroupModel
                             {
                                 GroupID = groups.GroupID,
                                 GroupName = groups.GroupName
                             };
                // As in the user lists, this set covers permission rows with SecuritySettingID 2
                // on this chart.
                var groups1 = from groups in dataContext.Groups
                              join rp in dataContext.FlexChartPermissions on (int?)groups.GroupID equals rp.GroupID
                              where rp.SecuritySettingID == 2 && rp.FlexChartID == flexchartID
                              select new GroupModel
                              {
                                  GroupID = groups.GroupID,
                                  GroupName = groups.GroupName
                              };

                // SQL UNION removes rows with the same GroupID and GroupName, so a group found by
                // both queries is listed once.
                List<GroupModel> lstGroups = groupQuery.Union(groups1).OrderBy(fc => fc.GroupName).ToList();
                return lstGroups;

            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FlexChartRepository/GetGroupAssignToFlexChart", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Group Assign To Flex Chart");
                throw ex;
            }
        }

        /// <summary>
        /// Lists groups with no permission row for this chart, sorted by GroupName.
        /// </summary>
        public IList<GroupModel> GetGroupNotAssignToFlexChart(int flexchartID)
        {
            try
            {
                // Materialized as in GetGroupAssignToFlexChart, so the NOT IN filters below
                // receive the IDs as constants.
                var flexchartPermissions = (from flexchartPermission in dataContext.FlexChartPermissions
                                            where flexchartPermission.FlexChartID == flexchartID
                                            select flexchartPermission.GroupID).ToList();

                var groupQuery = from groups in dataContext.Groups
                             where !flexchartPermissions.Contains(groups.GroupID)
                             select new GroupModel
                             {
                                 GroupID = groups.GroupID,
                                 GroupName = groups.GroupName
                             };
                // Each group here also passes groupQuery's NOT IN filter, so this query only
                // repeats groups already in groupQuery. A group appears once per matching
                // SecuritySettingID 2 row on any chart before Union removes the repeats.
                var groups1 = from groups in dataContext.Groups
                              join rp in dataContext.FlexChartPermissions on (int?)groups.GroupID equals rp.GroupID
                              where rp.SecuritySettingID == 2 && !flexchartPermissions.Contains(groups.GroupID)
                              select new GroupModel
                              {
                                  GroupID = groups.GroupID,
                                  GroupName = groups.GroupName
                              };

                // After deduplication, the result holds the same groups as groupQuery alone,
                // ordered by name.
                List<GroupModel> lstGroups = groupQuery.Union(groups1).OrderBy(fc => fc.GroupName).ToList();
                return lstGroups;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FlexChartRepository/GetGroupNotAssignToFlexChart", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Group Not Assign To Flex Chart");
                throw ex;
            }
        }

        /// <summary>
        /// Lists roles attached to the chart, sorted by RoleName, using the same two-query union as
        /// the group version.
        /// </summary>
        public IList<RoleModel> GetRoleAssignToFlexChart(int flexchartID)
        {
            try
            {
                // The role IDs are fetched first with ToList and then embedded as constants in the
                // role query.
                var flexchartPermissions = (from flexchartPermission in dataContext.FlexChartPermissions
                                            where flexchartPermission.FlexChartID == flexchartID
                                            select flexchartPermission.RoleID).ToList();

                // Keeps roles whose RoleID occurs in any permission row of this chart.
                var roles = from role in dataContext.Roles
                            where flexchartPermissions.Contains(role.RoleID)
                            select new RoleModel
                            {
                                RoleID = role.RoleID,
                                RoleName = role.RoleName
                            };
                // The SecuritySettingID 2 rows are joined for flexchartID only.
                var roles1 = from role in dataContext.Roles
                             join rp in dataContext.FlexChartPermissions on (int?)role.RoleID equals rp.RoleID
                             where rp.SecuritySettingID == 2 && rp.FlexChartID == flexchartID
                             select new RoleModel
                             {
                                 RoleID = role.RoleID,
                                 RoleName = role.RoleName
                             };

                // UNION drops rows with the same RoleID and RoleName, so a role matched by both
                // queries is listed once.
                List<RoleModel> lstRoles = roles.Union(roles1).OrderBy(r => r.RoleName).ToList();
                return lstRoles;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FlexChartRepository/GetRoleAssignToFlexChart", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Role Assign To Flex Chart");
                throw ex;
            }
        }

        /// <summary>
        /// Lists roles with no permission row for this chart, sorted by RoleName.
        /// </summary>
        public IList<RoleModel> GetRoleNotAssignToFlexChart(int flexchartID)
        {
            try
            {
                // The IDs are materialized here, so both role queries below share one constant
                // list.
                var flexchartPermissions = (from flexchartPermission in dataContext.FlexChartPermissions
                                            where flexchartPermission.FlexChartID == flexchartID
                                            select flexchartPermission.RoleID).ToList();

                // Keeps every role whose ID is absent from this chart's permission rows.
                var roles = from role in dataContext.Roles
                            where !flexchartPermissions.Contains(role.RoleID)
                            select new RoleModel
                            {
                                RoleID = role.RoleID,
                                RoleName = role.RoleName
                            };
                // This set keeps only roles that the NOT IN filter also keeps, so the Union
                // returns no role that has a permission row for this chart.
                var roles1 = from role in dataContext.Roles
                             join rp in dataContext.FlexChartPermissions on (int?)role.RoleID equals rp.RoleID
                             where rp.SecuritySettingID == 2 && !flexchartPermissions.Contains(role.RoleID)
                             select new RoleModel
                             {
                                 RoleID = role.RoleID,
                                 RoleName = role.RoleName
                             };

                // Union removes repeated rows from the join, and the ordering by RoleName runs in
                // SQL before ToList.
                List<RoleModel> lstRoles = roles.Union(roles1).OrderBy(r => r.RoleName).ToList();
                return lstRoles;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FlexChartRepository/GetRoleNotAssignToFlexChart", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Role Not Assign To Flex Chart");
                throw ex;
            }
        }

        /// <summary>
        /// Unlike GetAllFlexChartBySecurityId, this returns inactive charts too. The argument is
        /// compared with SecurityKeyID.
        /// </summary>
        public IList<FlexChartModel> GetAllFlexChartDetailsBySecurityID(int moduleId)
        {
            try
            {
                // Filtering by key and sorting by title are both translated into SQL before
                // ToList.
                var lstFlexChart = (from log in dataContext.FlexCharts
                                    where log.SecurityKeyID == moduleId
                                    select new FlexChartModel
                                    {
                                        FlexChartID = log.FlexChartID,
                                        FlexChartTitle = log.FlexChartTitle,
                                        FlexChartTypeID = log.FlexChartTypeID,
                                        ChartQueryData = log.ChartQueryData,
                                        IsActive = log.IsActive,
                                        SecurityKeyID = log.SecurityKeyID,
                                        CreatedUser = log.CreatedUser,
                                        UpdatedUser = log.UpdatedUser,
                                        CreatedAt = log.CreatedAt,
                                        UpdatedAt = log.UpdatedAt
                                    }).OrderBy(fc => fc.FlexChartTitle).ToList();
                return lstFlexChart;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FlexChartRepository/GetAllFlexChartDetailsBySecurityID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Flex Chart Details By SecurityID");
                throw ex;
            }
        }

        public IList<FlexChartModel> GetAllFlexChartById(int moduleId)
        {
            try
            {
                // Rows whose FlexChartPermissionId is 2 or 5 are dropped, and the projection and
                // title sort run in memory after the procedure returns. If the procedure returns
                // null for the type ID, Convert.ToInt32 yields 0. The created and updated fields
                // are not copied, so they keep their default values.
                List<FlexChartModel> lstFlexChart = dataContext.GetFlexChartPermissions.SqlQuery("GetAllFlexChartBySecurityKeyID @p0,@p1", SessionHelper.UserID, moduleId).Where(flexchart => flexchart.FlexChartPermissionId != 2 && flexchart.FlexChartPermissionId != 5).Select(flexchart => new FlexChartModel
                {
                    FlexChartID = flexchart.FlexChartID,
                    FlexChartTitle = flexchart.FlexChartTitle,
                    ChartQueryData = flexchart.ChartQueryData,
                    IsActive = flexchart.IsActive,
                    SecurityKeyID = flexchart.SecurityKeyID,
                    FlexChartTypeID = Convert.ToInt32(flexchart.FlexChartTypeID),
                }).OrderBy(fc => fc.FlexChartTitle).ToList();
                return lstFlexChart;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "FlexChartRepository/GetAllFlexChartById", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Flex Chart By Id");
                // Logged and rethrown like the other queries, so a missing procedure or a bad
                // session value surfaces to the caller.
                throw ex;
            }

        }
    }
}
