/*
 * Reads and writes flex button rows through an Entity Framework context and maps them to
 * FlexButtonModel objects for callers. Lookups project entities into models, inserts and edits
 * copy model fields onto a FlexButton entity and pass it to the inherited AddNew or Update, and
 * deletion only flips IsDeleted and IsActive. The two security-key readers also load each button's
 * actions through a stored procedure. They then pass every action to GetFlexUrlPlaceHolder, which
 * runs the action's own SQL on a separate connection to fill #Column# tokens in its link. Most
 * methods log failures through ErrorLogHandling and rethrow; add and update instead return 0 or
 * false on entity validation errors.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The base class fixes the entity type FlexButton and the context CalvoVioDBContext. The
    /// dataContext and the AddNew, Update, GetBy and GetifAny helpers used below are inherited, and
    /// this class keeps no fields of its own between calls.
    /// </summary>
    public class FlexButtonRepository : BaseRepository<FlexButton, CalvoVioDBContext>, IFlexButtonRepository
    {
        /// <summary>
        /// Returns null when no row has the ID. The Where and Select run as one SQL query.
        /// Soft-deleted rows are returned too, because IsDeleted is not filtered, and TabName and
        /// SecurityKeyName stay unset.
        /// </summary>
        public FlexButtonModel GetFlexButtonByFlexButtonID(int FlexButtonID)
        {
            try
            {
                FlexButtonModel flexbuttonModel = dataContext.FlexButtons.Where(flexButton => (flexButton.FlexButtonID
                                      == FlexButtonID)).Select(flexButton => new FlexButtonModel()
                                      {
                                          FlexButtonID = flexButton.FlexButtonID,
                                          Name = flexButton.Name,
                                          TabID = flexButton.TabID,
                                          SecurityKeyID = flexButton.SecurityKeyID,
                                          IsActive = flexButton.IsActive,
                                          Description = flexButton.Description,
                                          IsDeleted = flexButton.IsDeleted,
                                          CreatedAt = flexButton.CreatedAt,
                                          CreatedUser = flexButton.CreatedUser,
                                          UpdatedAt = flexButton.UpdatedAt,
                                          UpdatedUser = flexButton.UpdatedUser
                                      }).FirstOrDefault();

                return flexbuttonModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                // Every log call in this class passes an empty first argument and "System". The
                // exception is rethrown after logging, so the caller still sees the failure.
                objErrorLog.SaveError("", "System", "FlexButtonRepository/GetFlexButtonByFlexButtonID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetFlexButtonByFlexButtonID");
                throw ex;
            }
        }

        public IList<FlexButtonModel> GetAllFlexButtons()
        {
            try
            {

                // SqlQuery on the DbSet runs GetAllFlexButtonDetails as raw command text, so its
                // result columns must match the FlexButtonDataWithSecurityNames shape. The Select
                // and OrderBy then run in memory on the returned rows, sorting by Name with the
                // default string comparer. Of the readers here, only this one fills TabName and
                // SecurityKeyName.
                List<FlexButtonModel> flexButtonList = dataContext.FlexButtonDataWithSecurityNames.SqlQuery("GetAllFlexButtonDetails")
                                                       .Select(flexButton => new FlexButtonModel()
                                                       {
                                                           FlexButtonID = flexButton.FlexButtonID,
                                                           Name = flexButton.Name,
                                                           TabID = flexButton.TabID,
                                                           TabName = flexButton.TabName,
                                                           SecurityKeyID = flexButton.SecurityKeyID,
                                                           SecurityKeyName = flexButton.SecurityKeyName,
                                                           IsActive = flexButton.IsActive,
                                                           Description = flexButton.Description,
                                                           IsDeleted = flexButton.IsDeleted,
                                                           CreatedAt = flexButton.CreatedAt,
                                                           CreatedUser = flexButton.CreatedUser,
                                                           UpdatedAt = flexButton.UpdatedAt,
                                                           UpdatedUser = flexButton.UpdatedUser
                                                       }).OrderBy(f => f.Name).ToList();


                return flexButtonList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "FlexButtonRepository/GetAllFlexButtons", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Flex Buttons");
                throw ex;
            }
        }

        public int AddNewFlexButton(FlexButtonModel FlexButtonModel)
        {

            try
            {
                // A new entity is built from the model rather than attaching the model. The ID is
                // not copied, CreatedAt gets local server time, UpdatedAt stays unset and
                // IsDeleted starts false.
                FlexButton flexButton = new FlexButton();
                flexButton.Name = FlexButtonModel.Name;
                flexButton.TabID = FlexButtonModel.TabID;
                flexButton.SecurityKeyID = FlexButtonModel.SecurityKeyID;
                flexButton.IsActive = FlexButtonModel.IsActive;
                flexButton.Description = FlexButtonModel.Description;
                flexButton.CreatedUser = FlexButtonModel.CreatedUser; //current user ID
                flexButton.UpdatedUser = FlexButtonModel.UpdatedUser;
                flexButton.CreatedAt = DateTime.Now;
                flexButton.IsDeleted = false;
                AddNew(flexButton);
                // The entity's FlexButtonID is read after AddNew, so the key must be filled by the
                // time AddNew returns for the caller to get the new row's ID.
                return flexButton.FlexButtonID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string sError = string.Empty;
                // sError is reassigned, not appended, for each failing entity, so only the last
                // entity's header and property lines reach the log. Example: one entity with two
                // failed properties yields a header line plus two "- Property" lines joined by
                // newlines.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    sError = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        sError = sError + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "FlexButtonRepository/AddNewFlexButton", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), sError);
                // Validation failures are logged and reported as 0 instead of thrown.
                return 0;
            }
            catch (Exception ex)
            {
                // Any other exception is rethrown here without being logged, unlike in the readers
                // of this class.
                throw ex;
            }
        }

        public bool UpdateFlexButton(FlexButtonModel FlexButtonModel)
        {
            try
            {
                // Loads the row by ID and overwrites the editable fields. Created fields keep
                // their stored values and UpdatedAt gets local time. IsDeleted is forced to false
                // while IsActive comes from the model, so saving a soft-deleted button clears its
                // deleted flag.
                FlexButton flexbuttonObj = dataContext.FlexButtons
                                        .FirstOrDefault(flexbuttonobj => (flexbuttonobj.FlexButtonID == FlexButtonModel.FlexButtonID));
                // If no row has the ID, flexbuttonObj is null and this assignment throws
                // NullReferenceException. The last catch rethrows that unlogged rather than
                // returning false.
                flexbuttonObj.Name = FlexButtonModel.Name;
                flexbuttonObj.TabID = FlexButtonModel.TabID;
                flexbuttonObj.SecurityKeyID = FlexButtonModel.SecurityKeyID;
                flexbuttonObj.IsActive = FlexButtonModel.IsActive;
                flexbuttonObj.Description = FlexButtonModel.Description;
                flexbuttonObj.UpdatedUser = FlexButtonModel.UpdatedUser;
                flexbuttonObj.UpdatedAt = DateTime.Now;
                flexbuttonObj.IsDeleted = false;
                Update(flexbuttonObj);
                return true;


            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string sError = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    sError = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        sError = sError + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "FlexButtonRepository/UpdateFlexButton", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), sError);
                // As in AddNewFlexButton, validation errors are logged and turned into a false
                // result.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool DeleteFlexButton(int FlexButtonID)
        {
            try
            {
                // GetBy and the lookup below read the same ID, so flexButtonObj is non-null
                // whenever flexButton is, and a found button is marked deleted and inactive.
                // An unknown ID returns false without changing anything.
                FlexButton flexButton = GetBy(fc => fc.FlexButtonID
                                        == FlexButtonID);
                if (flexButton != null)
                {
                    FlexButton flexButtonObj = dataContext.FlexButtons.Where(f => f.FlexButtonID == flexButton.FlexButtonID).FirstOrDefault();
                    if (flexButtonObj != null)
                    {
                        flexButton.IsDeleted = true;
                        flexButton.IsActive = false;
                        // The row is kept. GetFlexButtonByFlexButtonID still finds it, while the
                        // tab and security-key readers skip it because IsActive is now false.
                        Update(flexButton);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "FlexButtonRepository/DeleteFlexButton", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Flex Button");
                throw ex;
            }
        }

        /// <summary>
        /// Answers whether some other button already uses the name. Rows whose ID equals
        /// FlexButtonID are excluded, so a button being edited does not clash with itself. Example:
        /// editing button 5 named Print returns true only if a button with a different ID is also
        /// named Print. Soft-deleted rows still count, since IsDeleted is not checked.
        /// </summary>
        public bool IsFlexButtonExists(int FlexButtonID, string FlexButtonName)
        {
            try
            {
                return GetifAny(fc => (fc.FlexButtonID
                                          != FlexButtonID) && (fc.Name == FlexButtonName));
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "FlexButtonRepository/IsFlexButtonExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Flex Button Exists");
                throw ex;
            }
        }

        /// <summary>
        /// Applies the same soft delete as DeleteFlexButton, but it does not check for a missing
        /// row. An unknown ID leaves flexButton null, so the next assignment throws, and the caller
        /// gets a logged NullReferenceException instead of false.
        /// </summary>
        public bool UpdateIsDeletedFlexButton(int FlexButtonID)
        {
            try
            {
                FlexButton flexButton = dataContext.FlexButtons.FirstOrDefault(l => l.FlexButtonID == FlexButtonID);
                flexButton.IsDeleted = true;
                flexButton.IsActive = false;
                Update(flexButton);
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "FlexButtonRepository/UpdateIsDeletedFlexButton", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted FlexButton");
                throw ex;
            }
        }

        /// <summary>
        /// GetAllFlexButtonByTabID
        /// </summary>
        /// <param name="tabID"></param>
        /// <returns>List of active flex buttons</returns>
        public IList<FlexButtonModel> GetAllFlexButtonByTabID(int tabID)
        {
            try
            {
                // Only IsActive is tested, so an inactive button is hidden even when it is not
                // deleted. The OrderBy on the projected Name is part of the same SQL query, so
                // sorting follows the database collation rather than the in-memory sort of
                // GetAllFlexButtons. No actions are loaded here.
                List<FlexButtonModel> flexButtonList = dataContext.FlexButtons.Where(flexButton => (flexButton.TabID == tabID) && flexButton.IsActive == true)
                                                      .Select(flexButton => new FlexButtonModel()
                                                      {
                                                          FlexButtonID = flexButton.FlexButtonID,
                                                          Name = flexButton.Name,
                                                          TabID = flexButton.TabID,
                                                          SecurityKeyID = flexButton.SecurityKeyID,
                                                          IsActive = flexButton.IsActive,
                                                          Description = flexButton.Description,
                                                          IsDeleted = flexButton.IsDeleted,
                                                          CreatedAt = flexButton.CreatedAt,
                                                          CreatedUser = flexButton.CreatedUser,
                                                          UpdatedAt = flexButton.UpdatedAt,
                                                          UpdatedUser = flexButton.UpdatedUser
                                                      }).OrderBy(f => f.Name).ToList();

                return flexButtonList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "FlexButtonRepository/GetAllFlexButtonByTabID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Flex Button By Tab ID");
                throw ex;
            }
        }

        /// <summary>
        /// GetAllFlexButtonByTabIDAndSecurityKeyID
        /// </summary>
        /// <param name="id"></param>
        /// <param name="tabId"></param>
        /// <param name="securityKeyId"></param>
        /// <returns>List of active flex buttons with their actions</returns>
        public IList<FlexButtonModel> GetAllFlexButtonByTabIDAndSecurityKeyID(int id, int tabId, int securityKeyId)
        {
            try
            {
                // A button must match both securityKeyId and tabId and be active. Buttons come
                // back in whatever order the database returns, since only their actions are
                // sorted. The id argument does not filter buttons; it is only handed to
                // GetFlexUrlPlaceHolder.
                List<FlexButtonModel> flexButtonList = dataContext.FlexButtons.Where(flexButton => (flexButton.SecurityKeyID == securityKeyId) && (flexButton.TabID == tabId) && flexButton.IsActive == true)
                                                      .Select(flexButton => new FlexButtonModel()
                                                      {
                                                          FlexButtonID = flexButton.FlexButtonID,
                                                          Name = flexButton.Name,
                                                          TabID = flexButton.TabID,
                                                          SecurityKeyID = flexButton.SecurityKeyID,
                                                          IsActive = flexButton.IsActive,
                                                          Description = flexButton.Description,
                                                          IsDeleted = flexButton.IsDeleted,
                                                          CreatedAt = flexButton.CreatedAt,
                                                          CreatedUser = flexButton.CreatedUser,
                                                          UpdatedAt = flexButton.UpdatedAt,
                                                          UpdatedUser = flexButton.UpdatedUser
                                                      }).ToList();

                // Each button costs one more query for its actions, and each action with QueryData
                // opens its own connection in GetFlexUrlPlaceHolder. Example: 3 buttons with 2
                // query-backed actions each make 1 + 3 + 6 = 10 database round trips.
                for (int i = 0; i < flexButtonList.Count; i++)
                {
                    // EF sends the button ID as the positional parameter @p0, not as text pasted
                    // into the command. The query runs when the Select below is enumerated by
                    // ToList.
                    var flexButtonActionModel = dataContext.Database.SqlQuery<FlexButtonActionModel>("dbo.GetFlexButtonDetailsByButtonId @p0  ",
                                   flexButtonList[i].FlexButtonID);

                    // The Select copies each row into a fresh model in memory, and OrderBy sorts
                    // actions by DisplayOrder. Actions with equal DisplayOrder keep the
                    // procedure's order because OrderBy is stable.
                    var flextbuttonActionList = flexButtonActionModel.Select
                        (flexButtonAction => new FlexButtonActionModel()
                        {
                            FlexButtonActionID = flexButtonAction.FlexButtonActionID,
                            FlexButtonID = flexButtonAction.FlexButtonID,
                            ActionID = flexButtonAction.ActionID,
                            KeyField = flexButtonAction.KeyField,
                            KeyValue = flexButtonAction.KeyValue,
                            CreatedAt = flexButtonAction.CreatedAt,
                            CreatedUser = flexButtonAction.CreatedUser,
                            UpdatedAt = flexButtonAction.UpdatedAt,
                            UpdatedUser = flexButtonAction.UpdatedUser,
                            FlexURLID = flexButtonAction.FlexURLID,
                            FlexURLLink = flexButtonAction.FlexURLLink,
                            QueryData = flexButtonAction.QueryData,
                            DisplayOrder = flexButtonAction.DisplayOrder,
                            TargetURL = flexButtonAction.TargetURL,
                            BackofficeUserName = flexButtonAction.BackofficeUserName
                        }).OrderBy(fbd => fbd.DisplayOrder).ToList();

                    //Get Flex URL with place holders
                    for (int j = 0; j < flextbuttonActionList.Count; j++)
                    {
                        // Each call runs before the next, so an exception from any action's query
                        // aborts the whole list. That exception is then logged twice: once by
                        // GetFlexUrlPlaceHolder and once by this method's catch.
                        flextbuttonActionList[j].FlexURLLink = GetFlexUrlPlaceHolder(flextbuttonActionList[j].QueryData, id, securityKeyId, flextbuttonActionList[j].FlexURLLink);
                    }

                    // Buttons with no actions get an empty list rather than null.
                    flexButtonList[i].FlexButtonActionList = flextbuttonActionList.ToList();

                }

                return flexButtonList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "FlexButtonRepository/GetAllFlexButtonByTabIDAndSecurityKeyID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllFlexButtonByTabIDAndSecurityKeyID");
                throw ex;
            }
        }

        /// <summary>
        /// Replaces each "#Column#" token in flexURLLink with that column's value from the first
        /// row returned by QueryData. Returns the link unchanged when QueryData is null, empty or
        /// "undefined". Example: a result column named LeadID holding 42 turns "page?x=#LeadID#"
        /// into "page?x=42".
        /// </summary>
        public string GetFlexUrlPlaceHolder(string QueryData, int Id, int SecurityKeyId, string flexURLLink)
        {
            try
            {
                string GetFlexButtonQuery = QueryData;
                // Null or empty QueryData means there is no query to run, so the link is returned
                // without opening a connection.
                if (string.IsNullOrEmpty(GetFlexButtonQuery))
                {
                    return flexURLLink;
                }
                else
                {
                    // The query runs on a new SqlConnection built from the DefaultConnection
                    // entry, not through dataContext, so it has its own session. A missing entry
                    // makes the indexer return null, and reading ConnectionString then throws.
                    string connectionString = System.Configuration.ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
                    #region Get Parameter

                    string query = GetFlexButtonQuery;

                    if (query == null)
                    {
                        query = string.Empty;
                    }
                    else if (query == "undefined")
                    {
                        // The literal text "undefined" is treated like no query, and the link is
                        // returned as stored.
                        return flexURLLink;
                    }

                    // Id is the only caller value put into the query text; it is converted here so
                    // it can be substituted for markers.
                    string Parameter = Convert.ToString(Id);

                    using (SqlConnection conn = new SqlConnection(connectionString))
                    {
                        string QueryParameter = null;
                        string GetFlexUrl = null;
                        conn.Open();

                        if (!string.IsNullOrEmpty(query))
                        {
                            // Markers are replaced by plain text substitution: @UserID with the
                            // session user's ID, and both @LeadID and @QuoteID with Id. Example:
                            // Id 42 turns "where X = @LeadID" into "where X = 42". Replace is
                            // case-sensitive, so "@leadid" is left as it is.
                            QueryParameter = query.Replace("@UserID", Helper.SessionHelper.UserID.ToString()).Replace("@LeadID", Parameter).Replace("@QuoteID", Parameter);
                            // string.Format with no arguments turns doubled braces into single
                            // ones and throws FormatException on a lone brace. Query text must
                            // therefore escape any literal braces.
                            GetFlexUrl = string.Format(QueryParameter);
                        }
                        SqlCommand dCmd = new SqlCommand(GetFlexUrl, conn);
                        // The whole substituted text runs as one command, and its first result set
                        // is loaded into the DataTable.
                        SqlDataReader reader = dCmd.ExecuteReader();
                        var dt = new System.Data.DataTable();
                        dt.Load(reader);

                        // An empty result leaves every token in the link in place.
                        if (dt.Rows.Count > 0)
                        {
                            // Duplicate rows are dropped by comparing all column values, and only
                            // row 0 of the copied table supplies values below.
                            var DistinctManageRates = dt.AsEnumerable().Distinct(System.Data.DataRowComparer.Default);
                            dt = System.Data.DataTableExtensions.CopyToDataTable(DistinctManageRates);

                            foreach (System.Data.DataColumn Col in dt.Columns)
                            {
                                string HoldName = "#" + Col.ToString() + "#";
                                // Col.ToString() gives the column name, so a column LeadID matches
                                // the token #LeadID#, and every occurrence of that token is
                                // replaced. A DBNull value becomes an empty string, and tokens
                                // with no matching column stay in the link.
                                flexURLLink = flexURLLink.Replace(HoldName, dt.Rows[0][Col].ToString());
                            }
                        }
                        reader.Close();
                    }
                    #endregion
                    return flexURLLink;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "FlexButtonRepository/GetFlexUrlPlaceHolder", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetFlexUrlPlaceHolder");
                throw ex;
            }
        }

        /// <summary>
        /// GetAllFlexButtonBySecurityKeyID
        /// </summary>
        /// <param name="id"></param>
        /// <param name="securityKeyId"></param>
        /// <returns>List of active flex buttons with their actions</returns>
        public IList<FlexButtonModel> GetAllFlexButtonBySecurityKeyID(int id, int securityKeyId)
        {
            try
            {
                // Works like GetAllFlexButtonByTabIDAndSecurityKeyID, except that buttons on every
                // tab match. The same per-button and per-action queries follow, so the cost grows
                // with active buttons across all tabs.
                List<FlexButtonModel> flexButtonList = dataContext.FlexButtons.Where(flexButton => (flexButton.SecurityKeyID == securityKeyId) && flexButton.IsActive == true)
                                                      .Select(flexButton => new FlexButtonModel()
                                                      {
                                                          FlexButtonID = flexButton.FlexButtonID,
                                                          Name = flexButton.Name,
                                                          TabID = flexButton.TabID,
                                                          SecurityKeyID = flexButton.SecurityKeyID,
                                                          IsActive = flexButton.IsActive,
                                                          Description = flexButton.Description,
                                                          IsDeleted = flexButton.IsDeleted,
                                                          CreatedAt = flexButton.CreatedAt,
                                                          CreatedUser = flexButton.CreatedUser,
                                                          UpdatedAt = flexButton.UpdatedAt,
                                                          UpdatedUser = flexButton.UpdatedUser
                                                      }).ToList();

                for (int i = 0; i < flexButtonList.Count; i++)
                {
                    // This loop body repeats the tab-scoped method's action loading, so a change
                    // to the action mapping or ordering must be made in both places.
                    var flexButtonActionModel = dataContext.Database.SqlQuery<FlexButtonActionModel>("dbo.GetFlexButtonDetailsByButtonId @p0  ",
                                   flexButtonList[i].FlexButtonID);

                    var flextbuttonActionList = flexButtonActionModel.Select
                        (flexButtonAction => new FlexButtonActionModel()
                        {
                            FlexButtonActionID = flexButtonAction.FlexButtonActionID,
                            FlexButtonID = flexButtonAction.FlexButtonID,
                            ActionID = flexButtonAction.ActionID,
                            KeyField = flexButtonAction.KeyField,
                            KeyValue = flexButtonAction.KeyValue,
                            CreatedAt = flexButtonAction.CreatedAt,
                            CreatedUser = flexButtonAction.CreatedUser,
                            UpdatedAt = flexButtonAction.UpdatedAt,
                            UpdatedUser = flexButtonAction.UpdatedUser,
                            FlexURLID = flexButtonAction.FlexURLID,
                            FlexURLLink = flexButtonAction.FlexURLLink,
                            QueryData = flexButtonAction.QueryData,
                            DisplayOrder = flexButtonAction.DisplayOrder,
                            TargetURL = flexButtonAction.TargetURL,
                            BackofficeUserName = flexButtonAction.BackofficeUserName
                        }).OrderBy(fbd => fbd.DisplayOrder).ToList();

                    //Get Flex URL with place holders
                    for (int j = 0; j < flextbuttonActionList.Count; j++)
                    {

                        // Same as the tab-scoped version: the link is replaced with the
                        // query-filled result, and it stays as stored when the action has no
                        // QueryData.
                        flextbuttonActionList[j].FlexURLLink = GetFlexUrlPlaceHolder(flextbuttonActionList[j].QueryData, id, securityKeyId, flextbuttonActionList[j].FlexURLLink);
                    }

                    flexButtonList[i].FlexButtonActionList = flextbuttonActionList.ToList();
                }

                // As in the tab-scoped method, a button with no actions carries an empty action
                // list, and buttons keep the database's order.
                return flexButtonList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "FlexButtonRepository/GetAllFlexButtonBySecurityKeyID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllFlexButtonBySecurityKeyID");
                throw ex;
            }
        }
    }
}
