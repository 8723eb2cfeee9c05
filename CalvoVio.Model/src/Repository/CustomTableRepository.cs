/*
 * Manages saved custom table definitions through the inherited data context and checks them
 * against the external SQL Server databases that their stored connection strings describe. Reads
 * turn entities into CustomTableModel objects, and the detailed read merges the saved field
 * settings with the column list the field repository reads from the source table. Writes go
 * through the base AddNew and Update, and removal only sets flags: IsActive in one method,
 * IsDeleted in another. The existence checks and the connection test decrypt the stored password,
 * build a connection string and open a direct SqlConnection. Most failures are logged through
 * ErrorLogHandling, then either rethrown or turned into false or 0.
 */
using System;
using System.Collections.Generic;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using System.Linq;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Repository.Interface;
using System.Data;
using System.Data.SqlClient;
using CalvoVio.Model.Helper;
using System.Web.UI.WebControls;
using OfficeOpenXml;
using System.Web.UI;
using Newtonsoft.Json;
using System.Configuration;
using CalvoVio.Helper;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Relies on BaseRepository for dataContext, GetBy, GetifAny, AddNew and Update, so every query
    /// and save here goes through the context that base class holds.
    /// </summary>
    public class CustomTableRepository:BaseRepository<CustomTable,CalvoVio.DAL.CalvoVioDBContext>, ICustomTableRepository
    {
       
        /// <summary>
        /// Supplies both the saved field settings of a table and the column list of its source
        /// table. Each repository instance creates its own.
        /// </summary>
        ICustomTableFieldRepository customTableFieldRepository = new CustomTableFieldRepository();
        /// <summary>
        /// Used only to look up the connection record by ID before a direct connection is opened to
        /// the external database.
        /// </summary>
        IConnectionStringRepository connectionStringRepository = new ConnectionStringRepository();
      
       
        /// <summary>
        /// Returns every row not flagged IsDeleted, including inactive ones, sorted by Name.
        /// ConnectionStringName comes from a subquery in the same LINQ to Entities query and is
        /// null when no connection row has that ID.
        /// </summary>
        public IList<CalvoVio.Model.DTO.CustomTableModel> GetAllCustomTables()
        {
            try
            {
                IList<CalvoVio.Model.DTO.CustomTableModel> tablesList = new List<CalvoVio.Model.DTO.CustomTableModel>();
                tablesList = dataContext.CustomTables.Where(customTable => (customTable.IsDeleted == false)).Select(customTable => new CustomTableModel()
                {
                    CustomTableID = customTable.CustomTableID,                                                              
                    ConnectionStringID = customTable.ConnectionStringID,
                    ConnectionStringName = dataContext.ConnectionStrings.Where(cs => cs.ConnectionStringID == customTable.ConnectionStringID).Select(cs => cs.Name).FirstOrDefault(),
                    Name = customTable.Name,
                    OriginalTableName = customTable.OriginalTableName,
                    Description = customTable.Description,
                    CreatedAt = customTable.CreatedAt,
                    CreatedUser = customTable.CreatedUser,
                    UpdatedAt = customTable.UpdatedAt,
                    UpdatedUser = customTable.UpdatedUser,
                    IsActive = customTable.IsActive,
                    RecordPerPage=customTable.RecordPerPage,
                    IsCustomColumnWidth=customTable.IsCustomColumnWidth
                }).OrderBy(b => b.Name).ToList();
                return tablesList;
            }
            catch (Exception ex)
            {
                // Each catch in this class records the method path, stack trace and message. Here
                // the exception then goes on to the caller, so a failed read is never reported as
                // an empty list.
                ErrorLogHandling elhandle = new ErrorLogHandling();
                elhandle.SaveError("", "System", "CustomTableRepository/GetAllCustomTables", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllCustomTables.");
                throw ex;
            }
        }

        /// <summary>
        /// Returns only the tables that the stored procedure yields for the session user, without
        /// rows whose CustomTablePermissionId is 2 or 5 and without inactive tables. Unlike
        /// GetAllCustomTables, it fills IsDeleted but not ConnectionStringName or
        /// IsCustomColumnWidth.
        /// </summary>
        public IList<CalvoVio.Model.DTO.CustomTableModel> GetAllActiveCustomTables()
        {
            try
            {
                IList<CalvoVio.Model.DTO.CustomTableModel> customTablesList = new List<CalvoVio.Model.DTO.CustomTableModel>();
                // SessionHelper.UserID is bound to @p0 of the procedure. The Where, Select and
                // OrderBy that follow run in memory over the rows the procedure returned.
                var _results = dataContext.CustomTablePermissionDatas.SqlQuery("GetAllCustomTableBySecurityKeyID @p0", SessionHelper.UserID);
                customTablesList = _results.Where(customTable => customTable.CustomTablePermissionId != 2 && customTable.CustomTablePermissionId != 5 && customTable.IsActive == true).Select(customTable => new CustomTableModel()
                {
                    CustomTableID = customTable.CustomTableID,
                    Name = customTable.Name,
                    ConnectionStringID = customTable.ConnectionStringID,
                    OriginalTableName = customTable.OriginalTableName,
                    Description = customTable.Description,
                    CreatedAt = customTable.CreatedAt,
                    CreatedUser = customTable.CreatedUser,
                    UpdatedAt = customTable.UpdatedAt,
                    UpdatedUser = customTable.UpdatedUser,
                    IsActive = customTable.IsActive,
                    IsDeleted = customTable.IsDeleted,
                    RecordPerPage = customTable.RecordPerPage
                }).OrderBy(b => b.Name).ToList();

                return customTablesList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling elhandle = new ErrorLogHandling();
                elhandle.SaveError("", "System", "CustomTableRepository/GetAllActiveCustomTables", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllActiveCustomTables.");
                throw ex;
            }
        }

        public CustomTableModel GetCustomTableByCustomTableID(int customTableId)
        {
            try
            {
                CustomTableModel customTableModel = new CustomTableModel();
                // The ID is expected to exist. FirstOrDefault gives null for an unknown ID, and
                // the model is dereferenced further down without a check, so that case ends in the
                // catch block and is rethrown.
                customTableModel = dataContext.CustomTables.Where(customTable => (customTable.CustomTableID == customTableId)).Select(customTable => new CustomTableModel()
                {
                    CustomTableID = customTable.CustomTableID,
                    Name = customTable.Name,
                    OriginalTableName = customTable.OriginalTableName,
                    Description = customTable.Description,
                    CreatedAt = customTable.CreatedAt,
                    CreatedUser = customTable.CreatedUser,
                    ConnectionStringID = customTable.ConnectionStringID,
                    ConnectionStringName = dataContext.ConnectionStrings.Where(cs => cs.ConnectionStringID == customTable.ConnectionStringID).Select(cs => cs.Name).FirstOrDefault(),
                    UpdatedAt = customTable.UpdatedAt,
                    UpdatedUser = customTable.UpdatedUser,
                    IsActive = customTable.IsActive,
                    RecordPerPage = customTable.RecordPerPage,
                    IsCustomColumnWidth = customTable.IsCustomColumnWidth
                }).FirstOrDefault();

                // Settings saved for this table. They drive the merge below and decide which
                // branch runs.
                IList<CustomTableFieldModel> allCustomTablefields = this.customTableFieldRepository.GetAllCustomTableFieldByCustomTableId(customTableId);
                IList<CustomTableFieldModel> customeTableFieldList = new List<CustomTableFieldModel>();
                // With no saved settings, the column list read from the source table is returned
                // as it is, in the field repository's order (see the else branch).
                if (allCustomTablefields.Count > 0)
                {
                    // Column list for the table's source, which the field repository builds from
                    // the model and its connection string ID. It is the reference for names, data
                    // types and keys.
                    IList<CustomTableFieldModel> originalTablesField = this.customTableFieldRepository.GetAllCustomTableFieldByOriginalCustomTableId(customTableModel, customTableModel.ConnectionStringID);
                    // If the source columns cannot be listed, the saved settings are returned
                    // unchanged, ordered by DisplayOrder.
                    if (originalTablesField.Count > 0)
                    {
                        #region Checking if new field name found or not
                        // Saved fields whose name no longer appears among the source columns are
                        // dropped. Example: saved A, B, C and source A, C, D leaves A, C. Names
                        // are compared case-sensitively by the default string comparer.
                        var diffidsData = new HashSet<string>(originalTablesField.Select(s => s.Name));                                        
                        // ToList materializes the matches before the loop, so removing items from
                        // allCustomTablefields does not change a sequence that is still being
                        // enumerated.
                        var newFields = allCustomTablefields.Where(m => !diffidsData.Contains(m.Name)).ToList();
                        foreach (var rt in newFields)
                        {
                            allCustomTablefields.Remove(rt);
                        }
                        #endregion 

                        #region Checking if data type changed or not
                        // Source columns that have no saved entry yet are then appended.
                        // Continuing the example, D joins A and C.
                        var diffDataTypes = new HashSet<string>(allCustomTablefields.Select(s => s.Name));
                        var fieldsToBeIncluded = originalTablesField.Where(m => !diffDataTypes.Contains(m.Name)).ToList();
                        foreach (var resulttempdata in fieldsToBeIncluded)
                        {
                            var checkIfExistsInAllTableList = allCustomTablefields.Select(s => s.Name == resulttempdata.Name).Count();
                            if (checkIfExistsInAllTableList > 0)// yes it exists - remove without overhead
                                allCustomTablefields.Remove(resulttempdata);

                            // The source field object itself is appended, so it carries whatever
                            // flags, width and DisplayOrder the field repository gave it.
                            allCustomTablefields.Add(resulttempdata);// add new item - since confirmed it doenst exist
                        }
                        #endregion

                        #region Checking for AddNewField Property values & Value
                        // A snapshot of the list, so the loop can remove and re-add items in
                        // allCustomTablefields while it enumerates a separate collection.
                        HashSet<CustomTableFieldModel> distinctItems = new HashSet<CustomTableFieldModel>(allCustomTablefields);

                        foreach (CustomTableFieldModel temp in distinctItems)
                        {
                            // For each field, the matching source column overwrites only Name,
                            // DataType and IsKey. All the user settings stay as saved. Example:
                            // saved A with DataType "int" and source A with "bigint" gives A
                            // "bigint" while keeping its IsVisible, Width and DisplayOrder.
                            var fieldList = originalTablesField.Where(m => m.Name == temp.Name).ToList();
                            foreach (var lsitFiled in fieldList)
                            {
                                temp.Name = lsitFiled.Name;
                                temp.DataType = lsitFiled.DataType;
                                temp.IsKey = lsitFiled.IsKey;
                                temp.IsEditable = temp.IsEditable;
                                temp.IsFilterable = temp.IsFilterable;
                                temp.IsRequired = temp.IsRequired;
                                temp.IsSortable = temp.IsSortable;
                                temp.IsVisible = temp.IsVisible;
                                temp.AllowNulls = temp.AllowNulls;
                                temp.CustomTableFieldID = temp.CustomTableFieldID;
                                temp.CustomTableID = temp.CustomTableID;
                                temp.DisplayOrder = temp.DisplayOrder;
                                temp.Width = temp.Width;
                                // Removing and re-adding the item moves it to the end of the list.
                                // The final order therefore comes only from the sort by
                                // DisplayOrder below.
                                allCustomTablefields.Remove(temp);// remove to update and get updated value
                                allCustomTablefields.Add(temp);// Re-add to add back updated values
                            }
                        }
                        #endregion
                        // OrderBy is a stable sort, so fields with the same DisplayOrder keep the
                        // order they reached after the merge.
                        customTableModel.CustomTableFieldList = allCustomTablefields.OrderBy(o => o.DisplayOrder).ToList();
                    }
                    else
                    {
                        customTableModel.CustomTableFieldList = allCustomTablefields.OrderBy(o => o.DisplayOrder).ToList();
                    }
                }
                else
                {
                    // No saved settings yet, so the source columns become the field list directly.
                    // Nothing is persisted here.
                    customTableModel.CustomTableFieldList = this.customTableFieldRepository.GetAllCustomTableFieldByOriginalCustomTableId(customTableModel, customTableModel.ConnectionStringID);
                }

                return customTableModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling elhandle = new ErrorLogHandling();
                elhandle.SaveError("", "System", "CustomTableRepository/GetCustomTableByCustomTableID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetCustomTableByCustomTableID.");
                throw ex;
            }
        }

        
        /// <summary>
        /// Creates a table definition from the model and returns its CustomTableID, or 0 on any
        /// failure. CreatedAt is taken from the server's local clock, and IsDeleted always starts
        /// false.
        /// </summary>
        public int AddNewCustomTable(CustomTableModel customTableModel)
        {
            try
            {
                var customTableObj = new CustomTable();
                customTableObj.Name = customTableModel.Name;
                customTableObj.Description = customTableModel.Description;
                customTableObj.OriginalTableName = customTableModel.OriginalTableName;
                customTableObj.IsActive = customTableModel.IsActive;
                customTableObj.CreatedUser = customTableModel.CreatedUser;
                customTableObj.CreatedAt = DateTime.Now;
                customTableObj.ConnectionStringID = customTableModel.ConnectionStringID;
                customTableObj.IsDeleted = false;
                customTableObj.RecordPerPage = customTableModel.RecordPerPage;
                customTableObj.IsCustomColumnWidth = customTableModel.IsCustomColumnWidth;
                base.AddNew((CustomTable)customTableObj);
               
                // The key is read from the entity after base.AddNew, so it holds the generated ID
                // only once that call has saved the entity.
                return customTableObj.CustomTableID;
            }
            catch(System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds a readable message from the validation failures. msg is reset for each
                // failing entity, so the logged text holds the last entity's list. With the single
                // entity added here, that is the whole list.
                string msg = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    msg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // Each failure adds a line in the form - Property: "Name", Error:
                        // "<message>" under the header for its entity.
                        msg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling elhandle = new ErrorLogHandling();
                elhandle.SaveError("", "System", "CustomTableRepository/AddNewCustomTable", dbEx.StackTrace.ToString(),dbEx.Message.ToString(), msg);
                // Callers see 0 instead of an exception. A validation failure and any other
                // failure both give this same value.
                return 0;
            }
            catch (Exception ex)
            {
                ErrorLogHandling elhandle = new ErrorLogHandling();
                elhandle.SaveError("", "System", "CustomTableRepository/AddNewCustomTable", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at AddNewCustomTable.");
                return 0;
            }
        }

        /// <summary>
        /// Overwrites the editable columns of the tracked entity and saves it. It returns false
        /// instead of throwing, including when no row has the ID, because the first assignment then
        /// fails on null and the general catch handles it.
        /// </summary>
        public bool UpdateCustomTable(CustomTableModel customTableModel)
        {
            try
            {
                CustomTable customTableObj = dataContext.CustomTables.FirstOrDefault(cobj => cobj.CustomTableID == customTableModel.CustomTableID);
                customTableObj.CustomTableID = customTableModel.CustomTableID;
                customTableObj.Name = customTableModel.Name;
                customTableObj.Description = customTableModel.Description;
                customTableObj.OriginalTableName = customTableModel.OriginalTableName;
                customTableObj.IsActive = customTableModel.IsActive;
                customTableObj.UpdatedUser = customTableModel.UpdatedUser;
                customTableObj.UpdatedAt = DateTime.Now;
                customTableObj.ConnectionStringID = customTableModel.ConnectionStringID;
                // Clears IsDeleted, so saving a row that UpdateIsDeletedCustomTable flagged makes
                // it visible again. CreatedAt and CreatedUser are left untouched.
                customTableObj.IsDeleted = false;
                customTableObj.RecordPerPage = customTableModel.RecordPerPage;
                customTableObj.IsCustomColumnWidth = customTableModel.IsCustomColumnWidth;
                base.Update((CustomTable)customTableObj);
                return (true);
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Same message building as in AddNewCustomTable. Only the last failing entity's
                // errors are kept.
                string msg = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    msg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        msg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling elhandle = new ErrorLogHandling();
                elhandle.SaveError("", "System", "CustomTableRepository/UpdateCustomTable", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), msg);
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling elhandle = new ErrorLogHandling();
                elhandle.SaveError("", "System", "CustomTableRepository/UpdateCustomTable", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateCustomTable.");
                return false;
            }
        }
        /// <summary>
        /// Sets IsActive to false and leaves IsDeleted alone. The table is then dropped from
        /// GetAllActiveCustomTables but still listed by GetAllCustomTables.
        /// </summary>
        public bool DeleteCustomTable(int customTableId)
        {
            try
            {
                // An unknown ID gives null here, and the method then skips to return true, so true
                // does not confirm that a row was changed.
                CustomTable customTableData = GetBy((CustomTable cp) => cp.CustomTableID == customTableId);
                if (customTableData != null)
                {
                    {
                        // Queries the same ID again through the context. false is returned only
                        // when GetBy found the row and this lookup did not.
                        CustomTable usrPermObj = this.dataContext.CustomTables.Where(cp => cp.CustomTableID == customTableData.CustomTableID).FirstOrDefault();

                        if (usrPermObj != null)
                        {
                            customTableData.IsActive = false;
                            this.Update(customTableData);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling elhandle = new ErrorLogHandling();
                elhandle.SaveError("", "System", "CustomTableRepository/DeleteCustomTable", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteCustomTable");
                throw ex;
            }
        }

        /// <summary>
        /// Reports whether an object named dbo.&lt;customTableName&gt; exists in the database of
        /// the given connection record. It returns false when that record is not found.
        /// customTableId takes no part in the check.
        /// </summary>
        public bool IsCustomTableExists(int customTableId, string customTableName, int connectionStringId)
        {
            try
            {
                bool exists = false;

                ConnectionStringModel connectionModel = connectionStringRepository.GetConnectionStringByConnectionStringID(connectionStringId);
                if (connectionModel != null)
                {
                    // The stored password is a hex string. It is converted to base64, then
                    // AES-decrypted with the AESKey and AESIV appSettings. The result replaces
                    // HashedPassword on this locally loaded model only.
                    connectionModel.HashedPassword = Encryption.aesDecrypt(Encryption.HexStringToBase64String(connectionModel.HashedPassword), ConfigurationManager.AppSettings["AESKey"].ToString(), ConfigurationManager.AppSettings["AESIV"].ToString());
                    // Uses SQL login credentials instead of Windows authentication, with a pool of
                    // 10 to 200 connections for this connection string.
                    string sqlCon = "Server=" + connectionModel.ServerName + ";initial catalog= " + connectionModel.DatabaseName + ";user id=" + connectionModel.UserName + ";password=" + connectionModel.HashedPassword + ";Min Pool Size=10; Max Pool Size=200;Trusted_Connection=false;";
                    using (SqlConnection conn = new SqlConnection(sqlCon))
                    {
                        // object_id returns NULL for an unknown name, so the count is 0 or 1. Any
                        // object type in sysobjects with that name counts, not only tables.
                        string query = "SELECT count(*) as IsExists FROM dbo.sysobjects where id = object_id(@objectName)";
                        SqlCommand command = new SqlCommand(query, conn);
                        command.CommandType = System.Data.CommandType.Text;
                        // For the name Orders the value is "[dbo].[Orders]". It travels as a
                        // parameter value and is resolved by object_id, not spliced into the query
                        // text.
                        command.Parameters.AddWithValue("@objectName", "[dbo].[" + customTableName + "]");

                        conn.Open();
                        // count(*) yields an int, so the direct cast of the scalar succeeds.
                        int IsExists = (int)command.ExecuteScalar();
                        if (IsExists > 0)
                        {
                            exists = true;
                        }
                        else
                        {
                            exists = false;
                        }
                        conn.Close();
                    };
                }

                return exists;
            }
            catch (Exception ex)
            {
                ErrorLogHandling elhandle = new ErrorLogHandling();
                elhandle.SaveError("", "System", "CustomTableRepository/IsCustomTableExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsCustomTableExists");
                throw ex;
            }
        }

        /// <summary>
        /// Sets IsDeleted to true, which hides the row from GetAllCustomTables and from the name
        /// check in IsCustomTableNameExists. It returns false when no row has the ID and also when
        /// the save fails, after logging.
        /// </summary>
        public bool UpdateIsDeletedCustomTable(int customTableId)
        {
            try
            {
                CustomTable customTableData = dataContext.CustomTables.FirstOrDefault(l => l.CustomTableID == customTableId);
                if (customTableData != null)
                {
                    customTableData.IsDeleted = true;                    
                    base.Update((CustomTable)customTableData);
                    return (true);
                }
                return (false);
            }
            catch (Exception ex)
            {
                ErrorLogHandling elhandle = new ErrorLogHandling();
                elhandle.SaveError("", "System", "CustomTableRepository/UpdateIsDeletedCustomTable", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateIsDeletedCustomTable");
                return false;
            }
        }


        /// <summary>
        /// Same check as IsCustomTableExists, but for the source table name recorded on the
        /// definition, for example "[dbo].[Orders]" for Orders.
        /// </summary>
        public bool IsCustomTableOriginalTableExists(int customTableId, string originalTableName, int connectionStringId)
        {
            try
            {
                bool exists = false;

                ConnectionStringModel connectionModel = connectionStringRepository.GetConnectionStringByConnectionStringID(connectionStringId);
                if (connectionModel != null)
                {
                    connectionModel.HashedPassword = Encryption.aesDecrypt(Encryption.HexStringToBase64String(connectionModel.HashedPassword), ConfigurationManager.AppSettings["AESKey"].ToString(), ConfigurationManager.AppSettings["AESIV"].ToString());
                    string sqlCon = "Server=" + connectionModel.ServerName + ";initial catalog= " + connectionModel.DatabaseName + ";user id=" + connectionModel.UserName + ";password=" + connectionModel.HashedPassword + ";Min Pool Size=10; Max Pool Size=200;Trusted_Connection=false;";
                    
                    using (SqlConnection conn = new SqlConnection(sqlCon))
                    {
                        string query = "SELECT count(*) as IsExists FROM dbo.sysobjects where id = object_id(@objectName)";
                        SqlCommand command = new SqlCommand(query, conn);
                        command.CommandType = System.Data.CommandType.Text;
                        command.Parameters.AddWithValue("@objectName", "[dbo].[" + originalTableName + "]");

                        conn.Open();
                        int IsExists = (int)command.ExecuteScalar();
                        if (IsExists > 0)
                        {
                            exists = true;
                        }
                        else
                        {
                            exists = false;
                        }
                        conn.Close();
                    };
                }

                return exists;
            }
            catch (Exception ex)
            {
                ErrorLogHandling elhandle = new ErrorLogHandling();
                elhandle.SaveError("", "System", "CustomTableRepository/IsCustomTableOriginalTableExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsCustomTableOriginalTableExists");
                throw ex;
            }
        }


        /// <summary>
        /// True when another non-deleted definition already uses the name. The row's own ID is
        /// excluded, so saving an edit without renaming does not count as a clash. Example: table 7
        /// named Sales gives false for (7, "Sales") and true for (0, "Sales"). Names are compared
        /// across all connection strings.
        /// </summary>
        public bool IsCustomTableNameExists(int customTableId, string customTableName, int connectionStringId)
        {
            try
            {
                return GetifAny(f => (f.CustomTableID != customTableId && f.Name == customTableName && f.IsDeleted == false));
            }
            catch (Exception ex)
            {
                ErrorLogHandling elhandle = new ErrorLogHandling();
                elhandle.SaveError("", "System", "CustomTableRepository/IsCustomTableNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsCustomTableNameExists");
                throw ex;
            }
        }


        /// <summary>
        /// Returns the definition with its saved field settings only, without merging them with the
        /// source columns. With no saved fields, CustomTableFieldList keeps whatever value a new
        /// CustomTableModel has.
        /// </summary>
        public CustomTableModel GetOriginalCustomTableByCustomTableID(int customTableId)
        {
            try
            {
                CustomTableModel customTableModel = new CustomTableModel();
                customTableModel = dataContext.CustomTables.Where(customTable => (customTable.CustomTableID == customTableId)).Select(customTable => new CustomTableModel()
                {
                    CustomTableID = customTable.CustomTableID,
                    Name = customTable.Name,
                    OriginalTableName = customTable.OriginalTableName,
                    Description = customTable.Description,
                    CreatedAt = customTable.CreatedAt,
                    CreatedUser = customTable.CreatedUser,
                    ConnectionStringID = customTable.ConnectionStringID,
                    ConnectionStringName = dataContext.ConnectionStrings.Where(cs => cs.ConnectionStringID == customTable.ConnectionStringID).Select(cs => cs.Name).FirstOrDefault(),
                    UpdatedAt = customTable.UpdatedAt,
                    UpdatedUser = customTable.UpdatedUser,
                    IsActive = customTable.IsActive,
                    RecordPerPage = customTable.RecordPerPage,
                    IsCustomColumnWidth = customTable.IsCustomColumnWidth
                }).FirstOrDefault();

                IList<CustomTableFieldModel> customeTableFieldList = this.customTableFieldRepository.GetAllCustomTableFieldByCustomTableId(customTableId);
                if (customeTableFieldList.Count > 0)
                {
                    customTableModel.CustomTableFieldList = customeTableFieldList;
                }
                return customTableModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling elhandle = new ErrorLogHandling();
                elhandle.SaveError("", "System", "CustomTableRepository/GetOriginalCustomTableByCustomTableID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetOriginalCustomTableByCustomTableID");
                throw ex;
            }
        }
        /// <summary>
        /// Tests whether the table's database can be reached with the stored credentials by opening
        /// and closing a connection. Any exception, from decryption through the login, gives false
        /// without being logged.
        /// </summary>
        public bool CheckConnectionString(int customTableId) {
            try {
                // An unknown table ID yields the default value of ConnectionStringID. The lookup
                // that follows then normally finds no record, and the method returns false.
                var connectionStringID = dataContext.CustomTables.Where(ct => ct.CustomTableID == customTableId).Select(ct => ct.ConnectionStringID).FirstOrDefault();
                ConnectionStringModel connectionModel = connectionStringRepository.GetConnectionStringByConnectionStringID(connectionStringID);
                if (connectionModel != null)
                {
                    connectionModel.HashedPassword = Encryption.aesDecrypt(Encryption.HexStringToBase64String(connectionModel.HashedPassword), ConfigurationManager.AppSettings["AESKey"].ToString(), ConfigurationManager.AppSettings["AESIV"].ToString());
                    string sqlCon = "Server=" + connectionModel.ServerName + ";initial catalog= " + connectionModel.DatabaseName + ";user id=" + connectionModel.UserName + ";password=" + connectionModel.HashedPassword + ";Min Pool Size=10; Max Pool Size=200;Trusted_Connection=false;";
                    using (SqlConnection conn = new SqlConnection(sqlCon))
                    {
                        // Opening is the whole test. No command is run, and the connection is
                        // closed right away and then returned to the pool.
                        conn.Open();
                        conn.Close();
                        return true;
                    };
                }
                return false;
            }
            catch(Exception) {                
                return false; 
            }
        }
    }
}
