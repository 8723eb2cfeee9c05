/*
 * Stores and reads the column definitions of user-defined tables. It maps between the
 * CustomTableField entity and CustomTableFieldModel using the shared dataContext and the base
 * repository helpers. Reads use LINQ queries, stored procedures run through SqlQuery, or a direct
 * query of SQL Server catalog views on another database whose credentials are decrypted from a
 * saved connection record. Writes copy model properties onto a new or loaded entity and pass it to
 * AddNew, Update or Delete, or remove rows with RemoveRange and SaveChanges. Each method logs
 * failures through ErrorLogHandling; the read methods then rethrow, while the add, update and
 * delete methods return 0 or false.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Uses BaseRepository for dataContext and for AddNew, Update, Delete, GetBy and GetifAny,
    /// which all work on CustomTableField rows.
    /// </summary>
    public class CustomTableFieldRepository : BaseRepository<CustomTableField, CalvoVioDBContext>, ICustomTableFieldRepository
    {
        #region Get Method(s)

        /// <summary>
        /// Return all CustomTableField
        /// </summary>
        /// <returns></returns>
        public IList<CustomTableFieldModel> GetAllCustomTableFields()
        {
            var fieldList = new List<CustomTableFieldModel>();
            try
            {
                // The whole projection, including the table-name lookup, stays inside the
                // LINQ-to-Entities query, so Entity Framework translates it to SQL as part of the
                // same statement. A field whose table row is missing gets a null CustomTableName
                // from FirstOrDefault.
                fieldList = dataContext.CustomTableFields
                           .Select(customTableField => new CustomTableFieldModel
                           {
                               CustomTableFieldID = customTableField.CustomTableFieldID,
                               CustomTableID = customTableField.CustomTableID,
                               CustomTableName = dataContext.CustomTables.Where(ct => ct.CustomTableID == customTableField.CustomTableID).Select(ct => ct.Name).FirstOrDefault(),
                               Name = customTableField.Name,
                               DataType = customTableField.DataType,
                               AllowNulls = customTableField.AllowNulls,
                               IsVisible = customTableField.IsVisible,
                               IsFilterable = customTableField.IsFilterable,
                               IsEditable = customTableField.IsEditable,
                               IsSortable= customTableField.IsSortable,
                               IsKey=customTableField.IsKey,
                               IsRequired=customTableField.IsRequired,
                               DisplayOrder=customTableField.DisplayOrder
                           }).OrderBy(b => b.Name).ToList();

                return fieldList;
            }
            catch (Exception ex)
            {
                var objLog = new ErrorLogHandling();
                // The entry records the method path, stack trace and message; the exception is
                // then rethrown, so callers of this read still see the failure.
                objLog.SaveError("", "System", "CustomTableFieldRepository/GetAllCustomTableFields", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllCustomTableFields.");
                throw ex
;            }
        }

        /// <summary>
        /// Return all active CustomTableField
        /// </summary>
        /// <returns></returns>
        public IList<CustomTableFieldModel> GetAllActiveCustomTableFieldByCustomTableId(int customTableId)
        {
            var fieldList = new List<CustomTableFieldModel>();
            try
            {

                // SqlQuery maps the procedure's result columns to CustomTableFieldModel properties
                // by name and runs when the results are enumerated. The Select and OrderBy after
                // it run in memory on the materialized rows. Width is not copied here, so it keeps
                // its default value in the returned models.
                fieldList = dataContext.Database.SqlQuery<CustomTableFieldModel>("dbo.GetAllCustomTableFields @p0", customTableId).Select(customTableField => new CustomTableFieldModel
                {
                    Name = customTableField.Name,
                    CustomTableFieldID = customTableField.CustomTableFieldID,
                    CustomTableID = customTableField.CustomTableID,
                    CustomTableName = customTableField.CustomTableName,
                    DataType = customTableField.DataType,
                    AllowNulls = customTableField.AllowNulls,
                    IsVisible = customTableField.IsVisible,
                    IsFilterable = customTableField.IsFilterable,
                    IsEditable = customTableField.IsEditable,
                    IsSortable = customTableField.IsSortable,
                    IsKey = customTableField.IsKey,
                    IsRequired = customTableField.IsRequired,
                    DisplayOrder = customTableField.DisplayOrder
                }).OrderBy(b => b.Name).ToList();

                return fieldList;
            }
            catch (Exception ex)
            {
                var objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "CustomTableFieldRepository/GetAllActiveCustomTableFieldByCustomTableId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllActiveCustomTableFieldByCustomTableId.");
                throw ex;
            }

        }
        /// <summary>
        /// Return record of CustomTableField based on ID
        /// </summary>
        /// <param name="customTableFieldId"></param>
        /// <returns></returns>
        public CustomTableFieldModel GetCustomTableFieldByCustomTableFieldID(int customTableFieldId)
        {
            var fieldList = new CustomTableFieldModel();
            try
            {
                // Filtering on the key yields at most one row. FirstOrDefault returns null when
                // the id does not exist, replacing the empty model created above, so callers must
                // check for null.
                fieldList = dataContext.CustomTableFields.Where(customTableField => customTableField.CustomTableFieldID == customTableFieldId)
                           .Select(customTableField => new CustomTableFieldModel
                           {
                               CustomTableFieldID = customTableField.CustomTableFieldID,
                               CustomTableID = customTableField.CustomTableID,
                               CustomTableName = dataContext.CustomTables.Where(ct => ct.CustomTableID == customTableField.CustomTableID).Select(ct => ct.Name).FirstOrDefault(),
                               Name = customTableField.Name,
                               DataType = customTableField.DataType,
                               AllowNulls = customTableField.AllowNulls,
                               IsVisible = customTableField.IsVisible,
                               IsFilterable = customTableField.IsFilterable,
                               IsEditable = customTableField.IsEditable,
                               IsSortable = customTableField.IsSortable,
                               IsKey = customTableField.IsKey,
                               IsRequired = customTableField.IsRequired,
                               DisplayOrder = customTableField.DisplayOrder
                           }).FirstOrDefault();

                return fieldList;
            }
            catch (Exception ex)
            {
                var objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "CustomTableFieldRepository/GetAllCustomTableFields", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllCustomTableFields.");
                throw ex
;
            }
        }

        #endregion

        #region Add Method(s)

        /// <summary>
        /// Insert New CustomTableField Data
        /// </summary>
        /// <param name="CustomTableFieldModel"></param>
        /// <returns></returns>
        public int AddNewCustomTableField(CustomTableFieldModel CustomTableFieldModel)
        {
            try
            {
                // A new entity is filled from the model. CustomTableFieldID is not copied; the new
                // row's id is read back from the entity after AddNew.
                CustomTableField _objModel = new CustomTableField();
                _objModel.CustomTableID = CustomTableFieldModel.CustomTableID;
                _objModel.Name = CustomTableFieldModel.Name;
                _objModel.DataType = CustomTableFieldModel.DataType;
                _objModel.AllowNulls = CustomTableFieldModel.AllowNulls;
                _objModel.IsVisible = CustomTableFieldModel.IsVisible;
                _objModel.IsFilterable = CustomTableFieldModel.IsFilterable;
                _objModel.IsEditable = CustomTableFieldModel.IsEditable;
                _objModel.IsSortable = CustomTableFieldModel.IsSortable;
                _objModel.IsKey = CustomTableFieldModel.IsKey;
                _objModel.IsRequired = CustomTableFieldModel.IsRequired;
                _objModel.DisplayOrder = CustomTableFieldModel.DisplayOrder;
                _objModel.Width = CustomTableFieldModel.Width;
                AddNew(_objModel);
                // The returned value is whatever key the entity holds once AddNew returns, so a
                // caller gets the generated id only if AddNew has stored the row.
                int CustomTableFieldId = Convert.ToInt32(_objModel.CustomTableFieldID);
                return CustomTableFieldId;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Entity Framework raises this when property validation fails. The logged message
                // starts with the entity's type name and state, then adds one line per failing
                // property with its name and error text.
                var strErr = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    strErr = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        strErr += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "CustomTableFieldRepository/AddNewCustomTableField", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), strErr);
                // Returning 0 instead of throwing means callers detect a failed insert by the zero
                // id; the details exist only in the error log.
                return 0;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a database or connection error, is logged and also
                // reported as 0.
                var objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "CustomTableFieldRepository/AddNewCustomTableField", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at AddNewCustomTableField.");
                return 0;
            }
        }
        #endregion

        #region Update Method(s)

        /// <summary>
        /// Update CustomTableField Data
        /// </summary>
        /// <param name="CustomTableFieldModel"></param>
        /// <returns></returns>
        public bool UpdateCustomTableField(CustomTableFieldModel CustomTableFieldModel)
        {
            try
            {
                // The entity is loaded through dataContext, so the changes below are made on that
                // instance before Update is called. If no row has the given id, _objModel is null,
                // the next assignment throws, and the general catch logs it and returns false.
                var _objModel = dataContext.CustomTableFields.FirstOrDefault(ctfObj => ctfObj.CustomTableFieldID == CustomTableFieldModel.CustomTableFieldID);
                // Reassigning the id keeps the value it was looked up by. Every other column,
                // including Width, is overwritten from the model, so the caller must send a
                // complete model or unset fields are stored as defaults.
                _objModel.CustomTableFieldID = CustomTableFieldModel.CustomTableFieldID;
                _objModel.CustomTableID = CustomTableFieldModel.CustomTableID;
                _objModel.Name = CustomTableFieldModel.Name;
                _objModel.DataType = CustomTableFieldModel.DataType;
                _objModel.AllowNulls = CustomTableFieldModel.AllowNulls;
                _objModel.IsVisible = CustomTableFieldModel.IsVisible;
                _objModel.IsFilterable = CustomTableFieldModel.IsFilterable;
                _objModel.IsEditable = CustomTableFieldModel.IsEditable;
                _objModel.IsSortable = CustomTableFieldModel.IsSortable;
                _objModel.IsKey = CustomTableFieldModel.IsKey;
                _objModel.IsRequired = CustomTableFieldModel.IsRequired;
                _objModel.DisplayOrder = CustomTableFieldModel.DisplayOrder;
                _objModel.Width = CustomTableFieldModel.Width;
                Update(_objModel);
                // True means Update returned without throwing.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var strErr = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    strErr = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        strErr += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "CustomTableFieldRepository/UpdateCustomTableField", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), strErr);
                // A validation failure is logged with the per-property message and reported as
                // false, the same result as any other failure.
                return false;
            }
            catch (Exception ex)
            {
                var objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "CustomTableFieldRepository/UpdateCustomTableField", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateCustomTableField.");
                return false;
            }
        }
        #endregion

        #region Delete Method(s)

        /// <summary>
        /// Delete CustomTableField Data
        /// </summary>
        /// <param name="customTableFieldId"></param>
        /// <returns></returns>
        public bool DeleteCustomTableField(int customTableFieldId)
        {
            try
            {
                // GetBy returns the matching entity or null. Null leads to false without a delete,
                // so false means either no such field or a logged error.
                var CustomTableFieldModel = GetBy(wf => wf.CustomTableFieldID == customTableFieldId);
                if (CustomTableFieldModel != null)
                {
                    Delete(CustomTableFieldModel);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                var objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "CustomTableFieldRepository/DeleteCustomTableField", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteCustomTableField");
                return false;
            }
        }
        #endregion

        #region Other Method(s)
        /// <summary>
        /// This function is used to check specific custom table field name is exist or not
        /// </summary>
        /// <param name="customTableFieldId"></param>
        /// <param name="customTableId"></param>
        /// <param name="Name"></param>
        /// <returns></returns>
        public bool IsCustomTableFieldExists(int customTableFieldId, int customTableId, string Name)
        {
            try
            {
                // The row with customTableFieldId is excluded, so an update that keeps a field's
                // own name is not counted as a duplicate. A match needs the same CustomTableID and
                // the same Name, and any such row makes the result true.
                return GetifAny(f => f.CustomTableFieldID != customTableFieldId && f.CustomTableID == customTableId && f.Name == Name);
            }
            catch (Exception ex)
            {
                var objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "CustomTableFieldRepository/IsCustomTableFieldExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsCustomTableFieldExists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Return CustomTableFieldModel list based on CustomtableID
        /// </summary>
        /// <param name="customTableId"></param>
        /// <returns></returns>
        public IList<CustomTableFieldModel> GetAllCustomTableFieldByCustomTableId(int customTableId)
        {
            var fieldList = new List<CustomTableFieldModel>();
            try
            {
                // The stored procedure gets the id as @p0. The rows are then filtered again in
                // memory to those whose CustomTableID matches, so any rows for other tables are
                // dropped. No sort is applied, so the procedure's row order is kept. Unlike the
                // other procedure-based read, Width is copied and SearchFilterable is set to an
                // empty string in each model.
                fieldList = dataContext.Database.SqlQuery<CustomTableFieldModel>("dbo.GetAllCustomTableFieldByCustomTableId @p0", customTableId).Where(customFieldType => customFieldType.CustomTableID == customTableId)
                    .Select(customFieldType => new CustomTableFieldModel
                {
                    Name = customFieldType.Name,
                    CustomTableFieldID = customFieldType.CustomTableFieldID,
                    CustomTableID = customFieldType.CustomTableID,
                    CustomTableName = customFieldType.CustomTableName,
                    DataType = customFieldType.DataType,
                    AllowNulls = customFieldType.AllowNulls,
                    IsVisible = customFieldType.IsVisible,
                    IsFilterable = customFieldType.IsFilterable,
                    IsEditable = customFieldType.IsEditable,
                    IsSortable = customFieldType.IsSortable,
                    IsKey = customFieldType.IsKey,
                    IsRequired = customFieldType.IsRequired,
                    SearchFilterable = "",
                    DisplayOrder = customFieldType.DisplayOrder,
                    Width = customFieldType.Width
                }).ToList();

                return fieldList;
            }
            catch (Exception ex)
            {
                var objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "CustomTableFieldRepository/GetAllCustomTableFieldByCustomTableId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllCustomTableFieldByCustomTableId.");
                throw ex;
            }

        }

        /// <summary>
        /// Return CustomTableField name list based on CustomtableID
        /// </summary>
        /// <param name="customTableData"></param>
        /// <param name="connectionStringId"></param>
        /// <returns></returns>
        public IList<CustomTableFieldModel> GetAllCustomTableFieldByOriginalCustomTableId(CustomTableModel customTableData, int connectionStringId)
        {
            IList<CustomTableFieldModel> fieldList = new List<CustomTableFieldModel>();
            try
            {
                // A new ConnectionStringRepository loads the saved connection for
                // customTableData.ConnectionStringID; that record picks which database is queried.
                IConnectionStringRepository db = new ConnectionStringRepository();
                var connectionStringModel = db.GetConnectionStringByConnectionStringID(customTableData.ConnectionStringID);

                // Without a stored connection record, the query is skipped and the empty list is
                // returned.
                if (connectionStringModel != null)
                {
                    //decrypt save connection password
                    connectionStringModel.HashedPassword = Encryption.aesDecrypt(Encryption.HexStringToBase64String(connectionStringModel.HashedPassword), System.Configuration.ConfigurationManager.AppSettings["AESKey"].ToString(),
                        System.Configuration.ConfigurationManager.AppSettings["AESIV"].ToString());

                    // The stored password is converted from hex to Base64 before decryption with
                    // the AESKey and AESIV app settings. It is then combined with the server,
                    // database and user name into a SQL Server connection string with a pool of 10
                    // to 200 connections.
                    string connectionstring = "Server=" + connectionStringModel.ServerName + ";initial catalog= " + connectionStringModel.DatabaseName + ";user id=" + connectionStringModel.UserName + ";password=" + connectionStringModel.HashedPassword + ";Min Pool Size=10; Max Pool Size=200;";
                    // The using blocks close the reader, command and connection even when a cast
                    // or the query fails.
                    using (System.Data.SqlClient.SqlConnection con = new System.Data.SqlClient.SqlConnection(connectionstring))
                    {
                        // Reads every column of the named table from sys.columns, joining
                        // sys.types for the type name. A left join to the primary-key index sets
                        // IsKey to 1 for key columns, and ISNULL turns a missing match into 0.
                        // DataType rebuilds a declaration: nvarchar with max_length 100 bytes
                        // becomes nvarchar(50), since nchar and nvarchar use two bytes per
                        // character. A max_length of -1 becomes varchar(MAX), decimal with
                        // precision 18 and scale 2 becomes decimal(18,2), and int stays int. Every
                        // flag column and CustomTableFieldID come back as 0.
                        string sqlquery = "SELECT c.name 'Name'," +
                                          "t.name + CASE WHEN t.name IN ('char', 'varchar','nchar','nvarchar') THEN '('+ CASE WHEN c.max_length=-1 THEN 'MAX' ELSE CONVERT(VARCHAR(4),  CASE WHEN t.name IN ('nchar','nvarchar')  THEN  c.max_length/2 ELSE c.max_length END ) END +')' WHEN t.name IN ('decimal','numeric') THEN '('+ CONVERT(VARCHAR(4),c.precision)+',' + CONVERT(VARCHAR(4),c.Scale)+')' ELSE '' END as 'DataType'," +
                                          "c.is_nullable as AllowNulls," +
                                          "ISNULL(i.is_primary_key, 0) 'IsKey'," +
                                          "CAST(0 AS int) as 'CustomTableFieldID'," + customTableData.CustomTableID + " as 'CustomTableID',@CustomTableName as 'CustomTableName'," +
                                          "CAST(0 AS bit) as 'IsVisible'," +
                                          "CAST(0 AS bit) as 'IsRequired'," +
                                          "CAST(0 AS bit) as 'IsFilterable'," +
                                          "CAST(0 AS bit) as 'IsEditable'," +
                                          "CAST(0 AS bit) as 'IsSortable' " +
                                          "FROM sys.columns c " +
                                          "INNER JOIN  sys.types t ON c.user_type_id = t.user_type_id " +
                                          "LEFT OUTER JOIN (sys.index_columns ic " +
                                          "INNER JOIN sys.indexes i ON ic.object_id = i.object_id AND ic.index_id = i.index_id AND i.is_primary_key = 1) ON ic.object_id = c.object_id AND ic.column_id = c.column_id " +
                                          "WHERE c.object_id = OBJECT_ID(@OriginalTableName)";
                        con.Open();
                        using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(sqlquery, con))
                        {
                            // C# nulls become DBNull.Value because SqlClient treats a parameter
                            // with a null value as not supplied. With a NULL name, OBJECT_ID
                            // returns NULL, the WHERE clause matches nothing and the list comes
                            // back empty.
                            cmd.Parameters.AddWithValue("@CustomTableName", (object)customTableData.Name ?? DBNull.Value);
                            // OBJECT_ID resolves the name inside the connected database, so a
                            // table that does not exist there also yields no rows.
                            cmd.Parameters.AddWithValue("@OriginalTableName", (object)customTableData.OriginalTableName ?? DBNull.Value);
                            using (System.Data.SqlClient.SqlDataReader rdr = cmd.ExecuteReader())
                            {
                                while (rdr.Read())
                                {
                                    // The casts match the query's column types: bit columns arrive
                                    // as bool, and CAST(0 AS int) and the integer literal arrive
                                    // as int. Changing a column's SQL type would make these
                                    // unboxing casts throw. DisplayOrder and Width are not read
                                    // and keep their defaults.
                                    var customTableFieldModel = new CustomTableFieldModel
                                    {
                                        Name = rdr["Name"].ToString(),
                                        CustomTableName = rdr["CustomTableName"].ToString(),
                                        DataType = rdr["DataType"].ToString(),
                                        AllowNulls = (bool)rdr["AllowNulls"],
                                        IsVisible = (bool)rdr["IsVisible"],
                                        IsFilterable = (bool)rdr["IsFilterable"],
                                        IsEditable = (bool)rdr["IsEditable"],
                                        IsSortable = (bool)rdr["IsSortable"],
                                        IsKey = (bool)rdr["IsKey"],
                                        IsRequired = (bool)rdr["IsRequired"],
                                        CustomTableID = (int)rdr["CustomTableID"],
                                        CustomTableFieldID = (int)rdr["CustomTableFieldID"]
                                    };
                                    // One model is added per table column, in the order the reader
                                    // returns them.
                                    fieldList.Add(customTableFieldModel);
                                }
                            }
                        }
                    }
                }

                return fieldList.OrderBy(s => s.DisplayOrder).ToList();
            }
            catch (Exception ex)
            {
                var objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "CustomTableFieldRepository/GetAllCustomTableFieldByOriginalCustomTableId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllCustomTableFieldByOriginalCustomTableId.");
                throw ex;
            }

        }

        /// <summary>
        /// To update CustomtableField Oreder
        /// </summary>
        /// <param name="customTableFieldModel"></param>
        /// <returns></returns>
        public bool UpdateCustomTableFieldOrder(CustomTableFieldModel customTableFieldModel)
        {
            try
            {
                // Loads the entity and changes only CustomTableID and DisplayOrder, leaving the
                // other columns as stored, unlike UpdateCustomTableField. A missing id makes
                // _objModel null and ends in the general catch, which returns false.
                var _objModel = dataContext.CustomTableFields.FirstOrDefault(ctfObj => ctfObj.CustomTableFieldID == customTableFieldModel.CustomTableFieldID);
                _objModel.CustomTableFieldID = customTableFieldModel.CustomTableFieldID;
                _objModel.CustomTableID = customTableFieldModel.CustomTableID;
                _objModel.DisplayOrder = customTableFieldModel.DisplayOrder;
                Update(_objModel);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var strErr = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    strErr = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        strErr += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "CustomTableFieldRepository/UpdateCustomTableFieldOrder", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), strErr);
                return false;
            }
            catch (Exception ex)
            {
                var objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "CustomTableFieldRepository/UpdateCustomTableFieldOrder", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateCustomTableFieldOrder.");
                return false;
            }
        }

        /// <summary>
        /// To delete CustomtableField based on customTableId
        /// </summary>
        /// <param name="customTableId"></param>
        /// <returns></returns>
        public bool DeleteCustomTableFieldByCustomTableId(int customTableId)
        {
            try
            {
                // All fields of the table are loaded so RemoveRange can mark them deleted; the
                // single SaveChanges then removes them together.
                var customTableField = dataContext.CustomTableFields.Where(u => u.CustomTableID == customTableId).ToList();
                if (customTableField.Count > 0)
                {
                    dataContext.CustomTableFields.RemoveRange(customTableField);
                    dataContext.SaveChanges();
                    return true;
                }
                // False covers both a table with no fields and a logged failure, so callers cannot
                // tell these apart from the result.
                return false;
            }
            catch (Exception ex)
            {
                var objLog = new ErrorLogHandling();
                objLog.SaveError("", "System", "CustomTableFieldRepository/DeleteCustomTableFieldByCustomTableId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteCustomTableFieldByCustomTableId");
                return false;
            }
        }

        #endregion


    }
}
