/*
 * Reads, creates, updates and soft-deletes dashboard configuration rows through the Entity
 * Framework context inherited from BaseRepository, and maps each entity to
 * DashboardConfigurationModel. GetAllDashboardPermissionChart loads the configurations visible to
 * the session user through a stored procedure. For each one it loads the active wizards and the
 * assigned parameters, and splits each wizard's size. For wizards of component type 1 or 2 it runs
 * the wizard's SQL with the parameter values put in and stores the result rows as a JSON string.
 * Most methods log failures through ErrorLogHandling and rethrow; the add and update methods
 * return 0 or false on validation errors, and the two query runners return null on any error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.DTO;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using Newtonsoft.Json;
using System.Web.Script.Serialization;
using System.Data.Entity;
using System.Net.Mail;
using Microsoft.SqlServer.Server;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Helper;
using System.Security.Cryptography;
using System.IO.Compression;
namespace CalvoVio.Model.Repository
{
    public class DashboardConfigurationRepository : BaseRepository<DashboardConfiguration, CalvoVioDBContext>, IDashboardConfigurationRepository
    {
        /// <summary>
        /// Created once per repository instance and used only by GetAllDashboardPermissionChart,
        /// which reads each configuration's assigned parameters through it.
        /// </summary>
        private DashboardConfigurationParameterRepository dashboardConfigurationParameterRepository = new DashboardConfigurationParameterRepository();

        /// <summary>
        ///  To GetDashboardConfigurationByDashboardConfigurationID
        ///  <param name="dashboardconfigurationId">DashboardConfigurationId</param>
        /// </summary>
        public DashboardConfigurationModel GetDashboardConfigurationByDashboardConfigurationID(int dashboardconfigurationId)
        {
            try
            {
                // Filters by id only, not by IsDeleted, so a soft-deleted row is still returned;
                // FirstOrDefault yields null when no row has that id. The Select is part of the
                // LINQ to Entities query, so only the mapped columns are fetched.
                return dataContext.DashboardConfigurations.Where(dashboardconfiguration => dashboardconfiguration.DashboardConfigurationID == dashboardconfigurationId).Select(dashboardconfiguration => new DashboardConfigurationModel
                {
                    DashboardConfigurationID=dashboardconfiguration.DashboardConfigurationID,
                    Title=dashboardconfiguration.Title,
                    IsActive=dashboardconfiguration.IsActive,
                    CreatedUser=dashboardconfiguration.CreatedUser,
                    UpdatedUser=dashboardconfiguration.UpdatedUser,
                    CreatedAt=dashboardconfiguration.CreatedAt,
                    UpdatedAt=dashboardconfiguration.UpdatedAt,
                    IsDeleted=dashboardconfiguration.IsDeleted,
                    HeaderBackGroundColor=dashboardconfiguration.HeaderBackGroundColor,
                    HeaderTextColor=dashboardconfiguration.HeaderTextColor,
                    LegendTextColor=dashboardconfiguration.LegendTextColor

                }).FirstOrDefault();
            }
            catch (Exception exception)
            {
                // The failure is logged with the method path and the exception text, then passed
                // on to the caller.
                ErrorLogHandling ex = new ErrorLogHandling();
                ex.SaveError("", "System", "DashboardConfigurationRepository/GetDashboardConfigurationByDashboardConfigurationID", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at GetDashboardConfigurationByDashboardConfigurationID");
                throw exception;
            }
        }
        /// <summary>
        ///  To GetAllDashboardConfiguration
        /// </summary>
        public IList<DashboardConfigurationModel> GetAllDashboardConfiguration()
        {
            try
            {
                // Excludes soft-deleted rows but keeps inactive ones, so callers see disabled
                // configurations too; ordering by Title happens after projection and ToList runs
                // the query.
                return dataContext.DashboardConfigurations.Where(dashboardconfiguration => dashboardconfiguration.IsDeleted==false).Select(dashboardconfiguration => new DashboardConfigurationModel
                {
                    DashboardConfigurationID=dashboardconfiguration.DashboardConfigurationID,
                    Title=dashboardconfiguration.Title,
                    IsActive=dashboardconfiguration.IsActive,
                    CreatedUser=dashboardconfiguration.CreatedUser,
                    UpdatedUser=dashboardconfiguration.UpdatedUser,
                    CreatedAt=dashboardconfiguration.CreatedAt,
                    UpdatedAt=dashboardconfiguration.UpdatedAt,
                    IsDeleted=dashboardconfiguration.IsDeleted,
                    HeaderBackGroundColor=dashboardconfiguration.HeaderBackGroundColor,
                    HeaderTextColor=dashboardconfiguration.HeaderTextColor,
                    LegendTextColor=dashboardconfiguration.LegendTextColor

                }).OrderBy(a=>a.Title).ToList();
            }
            catch (Exception exception)
            {
                ErrorLogHandling ex = new ErrorLogHandling();
                ex.SaveError("", "System", "DashboardConfigurationRepository/GetAllDashboardConfiguration", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at GetAllDashboardConfiguration");
                throw exception;
            }
        }
        /// <summary>
        ///  To AddDashboardConfiguration
        /// </summary>
        /// <param name="dashboardconfigurationModel">CalvoVio.Model.DTO.DashboardConfigurationModel</param>
        public int AddDashboardConfiguration(DashboardConfigurationModel dashboardconfigurationModel)
        {
            try
            {
                // A new entity is filled from the model. CreatedAt comes from the server clock and
                // IsDeleted is forced to false whatever the model says; UpdatedAt is left unset on
                // creation.
                DashboardConfiguration dashboardconfiguration = new DashboardConfiguration();
                dashboardconfiguration.DashboardConfigurationID=dashboardconfigurationModel.DashboardConfigurationID;
                dashboardconfiguration.Title=dashboardconfigurationModel.Title;
                dashboardconfiguration.IsActive=dashboardconfigurationModel.IsActive;
                dashboardconfiguration.CreatedUser=dashboardconfigurationModel.CreatedUser;
                dashboardconfiguration.UpdatedUser=dashboardconfigurationModel.UpdatedUser;
                dashboardconfiguration.CreatedAt=DateTime.Now;
                dashboardconfiguration.IsDeleted=false;
                dashboardconfiguration.HeaderBackGroundColor=dashboardconfigurationModel.HeaderBackGroundColor;
                dashboardconfiguration.HeaderTextColor=dashboardconfigurationModel.HeaderTextColor;
                dashboardconfiguration.LegendTextColor=dashboardconfigurationModel.LegendTextColor;
                // AddNew comes from BaseRepository and only stages the entity here; the
                // SaveChanges call on the next line is what writes it.
                this.AddNew(dashboardconfiguration);
                dataContext.SaveChanges();
                  // The id is read after SaveChanges, which is when Entity Framework writes back
                  // any key the store generated.
                  return dashboardconfiguration.DashboardConfigurationID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // Builds the log text: a header naming the entity type and state, then one "-
                // Property" line per failed property.
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    // The header is assigned rather than appended for each failing entity, so the
                    // final text holds the errors of the last entity in the list.
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling ex = new ErrorLogHandling();
                ex.SaveError("", "System", "DashboardConfigurationRepository/AddDashboardConfiguration", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                // Validation failures are logged and reported as 0 instead of an exception, so
                // callers must treat 0 as "not saved".
                return 0;
            }
            catch (Exception exception)
            {
                // Any other exception is rethrown without being logged here.
                throw exception;
            }
        }
        /// <summary>
        ///  To UpdateDashboardConfiguration
        /// </summary>
        /// <param name="dashboardconfigurationModel">CalvoVio.Model.DTO.DashboardConfigurationModel</param>
        public bool UpdateDashboardConfiguration(DashboardConfigurationModel dashboardconfigurationModel)
        {
            try
            {
                // FirstOrDefault returns null for an unknown id; the next line then throws a
                // NullReferenceException, which the general catch rethrows.
                var dashboardconfigurationUpdate = dataContext.DashboardConfigurations.FirstOrDefault(aobj => aobj.DashboardConfigurationID == dashboardconfigurationModel.DashboardConfigurationID);
                dashboardconfigurationUpdate.DashboardConfigurationID= dashboardconfigurationModel.DashboardConfigurationID;
                dashboardconfigurationUpdate.Title= dashboardconfigurationModel.Title;
                dashboardconfigurationUpdate.IsActive= dashboardconfigurationModel.IsActive;
                // CreatedUser and CreatedAt are not touched, so the creation audit values survive
                // an update.
                dashboardconfigurationUpdate.UpdatedUser = dashboardconfigurationModel.UpdatedUser;
                dashboardconfigurationUpdate.UpdatedAt=DateTime.Now;
                // Resetting IsDeleted to false means that saving a soft-deleted configuration
                // through this method brings it back.
                dashboardconfigurationUpdate.IsDeleted=false;
                dashboardconfigurationUpdate.HeaderBackGroundColor = dashboardconfigurationModel.HeaderBackGroundColor;
                dashboardconfigurationUpdate.HeaderTextColor = dashboardconfigurationModel.HeaderTextColor;
                dashboardconfigurationUpdate.LegendTextColor = dashboardconfigurationModel.LegendTextColor;
                // Update is the BaseRepository helper; the SaveChanges call after it commits the
                // change and then true is returned.
                this.Update(dashboardconfigurationUpdate);
                dataContext.SaveChanges();
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling ex = new ErrorLogHandling();
                ex.SaveError("", "System", "DashboardConfigurationRepository/UpdateDashboardConfiguration", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                // As in AddDashboardConfiguration, validation errors are logged and turned into
                // false rather than thrown.
                return false;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
        /// <summary>
        ///  To DeleteDashboardConfiguration
        /// </summary>
        public bool DeleteDashboardConfiguration(int dashboardconfigurationId)
        {
            try
            {
                // GetBy is the BaseRepository lookup; when it finds nothing the method skips
                // straight to returning true.
                var dashboardconfigurationobj = GetBy(a => a.DashboardConfigurationID == dashboardconfigurationId);
                if (dashboardconfigurationobj != null)
                {
                    // A second lookup by the same id must also find the row before the flags are
                    // changed; if it returns null the method returns false.
                    var Permissionlist = this.dataContext.DashboardConfigurations.Where(a => a.DashboardConfigurationID == dashboardconfigurationobj.DashboardConfigurationID).FirstOrDefault();
                    if (Permissionlist != null)
                    {
                        // Soft delete: the row stays in the table with IsDeleted set and IsActive
                        // cleared, so GetAllDashboardConfiguration no longer lists it.
                        dashboardconfigurationobj.IsDeleted = true;
                        dashboardconfigurationobj.IsActive = false;
                        this.Update(dashboardconfigurationobj);
                    }
                    else
                    {
                        return false;
                    }
                }
                // True is returned both after a soft delete and when no row had the given id.
                return true;
            }
            catch (Exception exception)
            {
                ErrorLogHandling ex = new ErrorLogHandling();
                ex.SaveError("", "System", "DashboardConfigurationRepository/DeleteDashboardConfiguration", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at DeleteDashboardConfiguration");
                throw exception;
            }
        }
        /// <summary>
        ///  To IsDashboardConfigurationNameExists
        ///  <param name="dashboardconfigurationId">DashboardConfigurationId</param>
        ///  <param name="dashboardconfigurationName">Title</param>
        /// </summary>
        public bool IsDashboardConfigurationNameExists(int dashboardconfigurationId, string dashboardconfigurationName)
        {
            try
            {
                // Checks whether another row already uses the title. Passing the edited row's own
                // id excludes that row from the check, and passing an id that no row has checks
                // every row. Soft-deleted rows still count as using the title.
                return this.GetifAny(a => a.DashboardConfigurationID != dashboardconfigurationId && a.Title == dashboardconfigurationName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "DashboardConfigurationRepository/IsDashboardConfigurationNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsDashboardConfigurationNameExists");
                throw ex;
            }
        }
        /// <summary>
        /// To UpdateIsDeletedDashboardConfiguration
        ///  <param name="dashboardconfigurationId">DashboardConfigurationId</param>
        /// </summary>
        public bool UpdateIsDeletedDashboardConfiguration(int dashboardconfigurationId)
        {
            try
            {
                // An unknown id gives null here and the next line throws, which is logged and
                // rethrown. Unlike DeleteDashboardConfiguration, only IsDeleted is set and
                // IsActive is left as it was.
                var Update = dataContext.DashboardConfigurations.FirstOrDefault(a => a.DashboardConfigurationID == dashboardconfigurationId);
                Update.IsDeleted = true;
                this.Update(Update);
                return true;
            }
            catch (Exception exception)
            {
                ErrorLogHandling ex = new ErrorLogHandling();
                ex.SaveError("", "System", "DashboardConfigurationRepository/UpdateIsDeletedDashboardConfiguration", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at UpdateIsDeletedDashboardConfiguration");
                throw exception;
            }
        }
        /// <summary>
        ///  To GetAllDashboardPermissionChart
        /// </summary>
        public IList<DashboardConfigurationModel> GetAllDashboardPermissionChart()
        {
            // This empty list is replaced by the query result below, so it is only the value held
            // while the query runs.
            IList<DashboardConfigurationModel> dashboardconfigurationlist = new List<DashboardConfigurationModel>();
            try
            {
                // Runs the stored procedure with the session user id bound as @p0. SqlQuery
                // returns entities that are not yet loaded, and the Where below runs in memory
                // over the rows the procedure returns.
                var Permissionlist= dataContext.DashboardConfigurationPermissions.SqlQuery("GetAllDashboardChartBySecurityKeyID @p0", SessionHelper.UserID);
                // Drops rows whose DashboardChartPermissionId is 2 or 5 and rows that are
                // inactive; IsDeleted is copied but not filtered on. The result is ordered by
                // title.
                dashboardconfigurationlist = Permissionlist.Where(log => log.DashboardChartPermissionId != 2 && log.DashboardChartPermissionId != 5 && log.IsActive).Select(log => new DashboardConfigurationModel
                {
                    DashboardConfigurationID = log.DashboardConfigurationID,
                    Title = log.Title,
                    IsDeleted = log.IsDeleted,
                    IsActive = log.IsActive,
                    CreatedAt = log.CreatedAt,
                    CreatedUser = log.CreatedUser,
                    UpdatedAt = log.UpdatedAt,
                    UpdatedUser = log.UpdatedUser,
                    HeaderBackGroundColor = log.HeaderBackGroundColor,
                    HeaderTextColor = log.HeaderTextColor,
                    LegendTextColor = log.LegendTextColor
                }).OrderBy(fc => fc.Title).ToList();
                for (int i = 0; i < dashboardconfigurationlist.Count; i++)
                {
                    // A fresh wizard repository is created for each configuration and used only to
                    // load that configuration's active wizards.
                    IDashboardComponentWizardRepository dashboardComponentWizardRepository = new DashboardComponentWizardRepository();
                    IList<DashboardComponentWizardModel> WizardListByConfiguration = dashboardComponentWizardRepository.GetAllActiveDashboardComponentWizardListByDashboardConfigurationID(dashboardconfigurationlist[i].DashboardConfigurationID);
                    // The configuration's assigned parameters are loaded once and shared by all of
                    // its wizards when their SQL is built.
                    var assignParameterList = ((IDashboardConfigurationParameterRepository)dashboardConfigurationParameterRepository).GetParameterAssignToDashboardConfiguration(dashboardconfigurationlist[i].DashboardConfigurationID).ToList();
                    for (int j = 0; j < WizardListByConfiguration.Count; j++)
                    {
                        // WizardSize is expected as "X:Y"; for example "6:4" gives an X size of
                        // "6" and a Y size of "4", and "6:4:2" also keeps only 6 and 4. A value
                        // with no colon makes ChartSize[1] throw, and the outer catch logs and
                        // rethrows it.
                        string[] ChartSize = WizardListByConfiguration[j].WizardSize.ToString().Split(':');
                        WizardListByConfiguration[j].DashboardComponentWizardXSize = ChartSize[0];
                        WizardListByConfiguration[j].DashboardComponentWizardYSize = ChartSize[1];
                        // Component type 1 goes through GetDashboardWizardQuery and type 2 through
                        // GetDashboardWizardTableQuery. Wizards of any other type keep
                        // strReplaceWizardQuery as loaded. Either call yields a JSON string, or
                        // null if the query failed.
                        if (WizardListByConfiguration[j].DashBoardComponentTypeID == 1)
                        {
                            WizardListByConfiguration[j].strReplaceWizardQuery = GetDashboardWizardQuery(WizardListByConfiguration[j].WizardQuery, assignParameterList);
                        }
                        else if(WizardListByConfiguration[j].DashBoardComponentTypeID == 2)
                        {
                            WizardListByConfiguration[j].strReplaceWizardQuery = GetDashboardWizardTableQuery(WizardListByConfiguration[j].WizardQuery, assignParameterList);
                        }
                    }
                    // The wizard list, now with sizes and query results filled in, is attached to
                    // the configuration model that is returned.
                    dashboardconfigurationlist[i].DashboardComponentWizardList = WizardListByConfiguration;
                }
                return  dashboardconfigurationlist;
            }
            catch (Exception exception)
            {
                ErrorLogHandling ex = new ErrorLogHandling();
                ex.SaveError("", "System", "DashboardConfigurationRepository/GetAllDashboardPermissionChart", exception.StackTrace.ToString(), exception.Message.ToString(), "Error generating at GetAllDashboardPermissionChart");
                throw exception;
            }
        }

        /// <summary>
        /// Turns a wizard's SQL text into a JSON array of its result rows. Assigned parameters are
        /// put into the text or bound as SqlParameters before the SQL runs. The method returns ""
        /// for a null or empty query and null on any error.
        /// </summary>
        public string GetDashboardWizardQuery(string wizardQuery, IList<DashboardConfigurationParameterModel> assignParameterList)
        {
            try
            {
                string query = "";
                // A null or empty query skips everything, and the method returns "" without
                // opening a connection.
                if (wizardQuery != null && wizardQuery != null && wizardQuery != "")
                {
                    // The connection string is read from the DefaultConnection entry in the
                    // application configuration.
                    var connectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
                    string valquery = wizardQuery;
                    // The literal text "undefined" is treated as no query. The command then has no
                    // text, ExecuteReader throws, and the catch returns null.
                    if (valquery == null) valquery = string.Empty;
                    else if (valquery == "undefined") valquery = string.Empty;
                    using (SqlConnection Connection = new SqlConnection(connectionString))
                    {
                        string data = null;
                        string strSQLQuery = null;
                        var sqlParameters = new List<SqlParameter>();
                        // The connection is opened before the SQL text is built; the using block
                        // disposes it on both success and error.
                        Connection.Open();
                        if (!string.IsNullOrEmpty(valquery))
                        {
                            for (int i = 0; i < assignParameterList.Count; i++)
                            {
                                string paramName;
                                string value;
                                paramName = "@" + assignParameterList[i].Name;
                                // @UserID is replaced with the session user id on every pass,
                                // which only has an effect the first time. Names are swapped as
                                // plain text, so replacing "@Date" would also change the start of
                                // "@DateTo" if that parameter came later in the list.
                                valquery = valquery.Replace("@UserID", SessionHelper.UserID.ToString());
                                // A null, empty or "NULL" default puts an empty string literal in
                                // place of the name; for example "WHERE Region = @Region" becomes
                                // "WHERE Region = ''".
                                if (assignParameterList[i].DefaultValue == "" || assignParameterList[i].DefaultValue == null)
                                {
                                    valquery = valquery.Replace(paramName, "''");
                                }
                                else if (assignParameterList[i].DefaultValue == "NULL")
                                {
                                    valquery = valquery.Replace(paramName, "''");
                                }
                                else if (assignParameterList[i].Type == 1)
                                {
                                    // Types 1 to 3 are all put in as quoted literals with single
                                    // quotes doubled, so a default of O'Brien becomes 'O''Brien'.
                                    value = "'" + assignParameterList[i].DefaultValue.Replace("'", "''") + "'";
                                    valquery = valquery.Replace(paramName, value);
                                }
                                else if (assignParameterList[i].Type == 2)
                                {
                                    value = "'" + assignParameterList[i].DefaultValue.Replace("'", "''") + "'";
                                    valquery = valquery.Replace(paramName, value);
                                }
                                else if (assignParameterList[i].Type == 3)
                                {
                                    value = "'" + assignParameterList[i].DefaultValue.Replace("'", "''") + "'";
                                    valquery = valquery.Replace(paramName, value);
                                }
                                else if (assignParameterList[i].Type == 4)
                                {
                                    // Type 4 keeps the placeholder in the text and binds the
                                    // default as a SqlParameter of the same name. A parameter of
                                    // any other type is neither replaced nor bound.
                                    sqlParameters.Add(new SqlParameter(paramName, assignParameterList[i].DefaultValue));
                                }
                            }
                            // With no assigned parameters the loop never ran, so @UserID is
                            // replaced here instead; both branches end with the same text.
                            if (assignParameterList.Count == 0)
                            {
                                valquery = valquery.Replace("@UserID", SessionHelper.UserID.ToString());
                                strSQLQuery = valquery;
                            }
                            else
                                strSQLQuery = valquery;
                            data = strSQLQuery;
                        }
                        // When valquery was empty, data is still null here and the command has no
                        // text.
                        var cmd = new SqlCommand(data, Connection);
                        // Only the type 4 parameters gathered above are bound to the command.
                        cmd.Parameters.AddRange(sqlParameters.ToArray());
                        Dictionary<string, string> row;
                        var tableRows = new List<Dictionary<string, string>>();
                        // Only the first result set is read. Each row becomes a dictionary from
                        // column name to the value's ToString, so DBNull becomes "". A query that
                        // returns two columns with the same name makes Add throw, and the method
                        // returns null.
                        SqlDataReader dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                            row = new Dictionary<string, string>();
                            for (int j = 0; j < dr.FieldCount; j++)
                                row.Add(dr.GetName(j), dr[j].ToString());
                            tableRows.Add(row);
                        }

                        // The rows are serialised as a JSON array of objects with string values,
                        // for example [{"Month":"1","Total":"20"}]. Output longer than the
                        // serializer's default MaxJsonLength throws and the method returns null.
                        JavaScriptSerializer serializer = new JavaScriptSerializer();
                        query = serializer.Serialize(tableRows);
                        // The reader is closed before the using block disposes the connection.
                        dr.Close();
                    }
                }
                return query;
            }
            catch (Exception ex)
            {
                // Errors are logged with the client IP and turned into null rather than thrown, so
                // GetAllDashboardPermissionChart carries on and stores null for that wizard.
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError(CommanHelper.GetIPAddress(), "System", "/DashboardConfigurationRepository/GetDashboardWizardQuery IHttpActionResult", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetDashboardWizardQuery in DashboardConfigurationRepository");
                return null;
            }
        }

        /// <summary>
        /// Does the same work as GetDashboardWizardQuery, but the final SQL text is also passed
        /// through string.Format. It returns "" for a null or empty query and null on any error.
        /// </summary>
        public string GetDashboardWizardTableQuery(string wizardQuery, IList<DashboardConfigurationParameterModel> assignParameterList)
        {
            try
            {
                string query = "";
                // A null or empty query returns "" without touching the database.
                if (wizardQuery != null && wizardQuery != null && wizardQuery != "")
                {
                    var connectionString = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
                    string valquery = wizardQuery;
                    if (valquery == null) valquery = string.Empty;
                    else if (valquery == "undefined") valquery = string.Empty;
                    using (SqlConnection Connection = new SqlConnection(connectionString))
                    {
                        string data = null;
                        string strSQLQuery = null;
                        var sqlParameters = new List<SqlParameter>();
                        Connection.Open();
                        if (!string.IsNullOrEmpty(valquery))
                        {
                            for (int i = 0; i < assignParameterList.Count; i++)
                            {
                                string paramName;
                                string value;
                                paramName = "@" + assignParameterList[i].Name;
                                // @UserID gets the session user id, and names are replaced as
                                // plain text in list order, just as in the other method.
                                valquery = valquery.Replace("@UserID", SessionHelper.UserID.ToString());
                                // Null, empty or "NULL" defaults become '' in the SQL text.
                                if (assignParameterList[i].DefaultValue == "" || assignParameterList[i].DefaultValue == null)
                                {
                                    valquery = valquery.Replace(paramName, "''");
                                }
                                else if (assignParameterList[i].DefaultValue == "NULL")
                                {
                                    valquery = valquery.Replace(paramName, "''");
                                }
                                else if (assignParameterList[i].Type == 1)
                                {
                                    // Types 1 to 3 become single-quoted literals with embedded
                                    // quotes doubled.
                                    value = "'" + assignParameterList[i].DefaultValue.Replace("'", "''") + "'";
                                    valquery = valquery.Replace(paramName, value);
                                }
                                else if (assignParameterList[i].Type == 2)
                                {
                                    value = "'" + assignParameterList[i].DefaultValue.Replace("'", "''") + "'";
                                    valquery = valquery.Replace(paramName, value);
                                }
                                else if (assignParameterList[i].Type == 3)
                                {
                                    value = "'" + assignParameterList[i].DefaultValue.Replace("'", "''") + "'";
                                    valquery = valquery.Replace(paramName, value);
                                }
                                else if (assignParameterList[i].Type == 4)
                                {
                                    // Type 4 defaults are bound as SqlParameters and their
                                    // placeholders stay in the text.
                                    sqlParameters.Add(new SqlParameter(paramName, assignParameterList[i].DefaultValue));
                                }
                            }
                            // With an empty parameter list, @UserID is replaced here because the
                            // loop never ran.
                            if (assignParameterList.Count == 0)
                            {
                                valquery = valquery.Replace("@UserID", SessionHelper.UserID.ToString());
                                strSQLQuery = valquery;
                            }
                            else
                                strSQLQuery = valquery;
                            // string.Format with no arguments still parses braces in the SQL: "{{"
                            // becomes "{", and a lone brace or "{0}" throws a FormatException,
                            // which the catch turns into null.
                            data = string.Format(strSQLQuery);
                        }
                        var cmd = new SqlCommand(data, Connection);
                        cmd.Parameters.AddRange(sqlParameters.ToArray());
                        Dictionary<string, string> row;
                        var tableRows = new List<Dictionary<string, string>>();
                        // The rows are read the same way as in GetDashboardWizardQuery: one
                        // dictionary of column name to string value per row.
                        SqlDataReader dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                            row = new Dictionary<string, string>();
                            for (int j = 0; j < dr.FieldCount; j++)
                                row.Add(dr.GetName(j), dr[j].ToString());
                            tableRows.Add(row);
                        }

                        // The rows are serialised to the same kind of JSON array, and the reader
                        // is then closed inside the using block.
                        JavaScriptSerializer serializer = new JavaScriptSerializer();
                        query = serializer.Serialize(tableRows);
                        dr.Close();
                    }
                }
                return query;
            }
            catch (Exception ex)
            {
                // Errors are logged with the client IP and a null result is returned instead of an
                // exception.
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError(CommanHelper.GetIPAddress(), "System", "CalvoVio/DashboardConfigurationRepository/GetDashboardWizardTableQuery IHttpActionResult", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetDashboardWizardTableQuery in DashboardConfigurationRepository");
                return null;
            }
        }
    }
}
