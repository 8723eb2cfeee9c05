/*
 * Stores and reads SQL Server connection settings through the Entity Framework context inherited
 * from BaseRepository, mapping ConnectionString entities to ConnectionStringModel objects and
 * back. The list reads project rows straight into models and skip rows flagged IsDeleted, but the
 * lookup by ID returns any row. Writes stamp audit fields with local time and go through the base
 * class's AddNew and Update. Two flags control visibility: IsActive separates the full list from
 * the active list, while IsDeleted hides a row from both lists and from the duplicate check.
 * CheckConnectionAvaliable builds a connection string from a model and reports whether SQL Server
 * accepts it.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Data.Entity.Validation;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// dataContext and the AddNew, Update, GetBy and GetifAny helpers used below come from
    /// BaseRepository.
    /// </summary>
    public class ConnectionStringRepository : BaseRepository<ConnectionString, CalvoVioDBContext>, IConnectionStringRepository
    {

        public IList<ConnectionStringModel> GetAllConnectionStrings()
        {
            List<ConnectionStringModel> connectionStringList;
            try
            {
                connectionStringList = new List<ConnectionStringModel>();
                // Returns every row that is not soft-deleted, whether active or not. The
                // projection is part of the query, so only the mapped columns are read. An empty
                // table gives an empty list, not null.
                connectionStringList = (from connectionString in dataContext.ConnectionStrings
                                        where connectionString.IsDeleted == false
                                        select new ConnectionStringModel
                                        {
                                            ConnectionStringID = connectionString.ConnectionStringID,
                                            Name = connectionString.Name,
                                            ServerName = connectionString.ServerName,
                                            DatabaseName = connectionString.DatabaseName,
                                            UserName = connectionString.UserName,
                                            HashedPassword = connectionString.HashedPassword,
                                            CreatedAt = connectionString.CreatedAt,
                                            CreatedUser = connectionString.CreatedUser,
                                            UpdatedAt = connectionString.UpdatedAt,
                                            UpdatedUser = connectionString.UpdatedUser,
                                            IsActive = connectionString.IsActive
                                        }).OrderBy(b => b.Name).ToList();
                return connectionStringList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling lErrorLog = new ErrorLogHandling();
                // Logs the failure with the method path, stack trace and message, then throws
                // again so the caller still sees the exception.
                lErrorLog.SaveError("", "System", "ConnectionStringRepository/GetAllConnectionStrings", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get ALL ConnectionStrings.");

                throw ex;
            }
        }

        public IList<ConnectionStringModel> GetAllActiveConnectionStrings()
        {
            List<ConnectionStringModel> connectionStringList;
            try
            {
                connectionStringList = new List<ConnectionStringModel>();
                // Uses the same projection as GetAllConnectionStrings but also requires IsActive.
                // Rows switched off by DeleteConnectionString drop out here while still appearing
                // in the full list.
                connectionStringList = (from connectionString in dataContext.ConnectionStrings
                                        where connectionString.IsActive == true && connectionString.IsDeleted == false
                                        select new ConnectionStringModel
                                        {
                                            ConnectionStringID = connectionString.ConnectionStringID,
                                            Name = connectionString.Name,
                                            ServerName = connectionString.ServerName,
                                            DatabaseName = connectionString.DatabaseName,
                                            UserName = connectionString.UserName,
                                            HashedPassword = connectionString.HashedPassword,
                                            CreatedAt = connectionString.CreatedAt,
                                            CreatedUser = connectionString.CreatedUser,
                                            UpdatedAt = connectionString.UpdatedAt,
                                            UpdatedUser = connectionString.UpdatedUser,
                                            IsActive = connectionString.IsActive
                                        }).OrderBy(b => b.Name).ToList();
                return connectionStringList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling lErrorLog = new ErrorLogHandling();
                lErrorLog.SaveError("", "System", "ConnectionStringRepository/GetAllActiveConnectionStrings", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Active ConnectionStrings.");

                throw ex;
            }
        }

        public ConnectionStringModel GetConnectionStringByConnectionStringID(int connectionStringId)
        {
            ConnectionStringModel connectionStringData;
            try
            {

                // There is no IsDeleted or IsActive filter here, so soft-deleted and inactive rows
                // are still returned. FirstOrDefault yields null when no row has the ID, and
                // callers must check for that.
                connectionStringData = (from connectionString in dataContext.ConnectionStrings
                where connectionString.ConnectionStringID == connectionStringId
                select new ConnectionStringModel
                {
                    ConnectionStringID = connectionString.ConnectionStringID,
                    Name = connectionString.Name,
                    ServerName = connectionString.ServerName,
                    DatabaseName = connectionString.DatabaseName,
                    UserName = connectionString.UserName,
                    HashedPassword = connectionString.HashedPassword,
                    CreatedAt = connectionString.CreatedAt,
                    CreatedUser = connectionString.CreatedUser,
                    UpdatedAt = connectionString.UpdatedAt,
                    UpdatedUser = connectionString.UpdatedUser,
                    IsActive = connectionString.IsActive
                }).FirstOrDefault();

                return connectionStringData;
            }
            catch (Exception ex)
            {
                ErrorLogHandling lErrorLog = new ErrorLogHandling();
                lErrorLog.SaveError("", "System", "ConnectionStringRepository/GetConnectionStringByConnectionStringID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get ConnectionString By ConnectionString ID");
                throw ex;
            }
        }

        public int AddNewConnectionString(ConnectionStringModel connectionStringModel)
        {
            try
            {
                ConnectionString connectionStringData = new ConnectionString();
                connectionStringData.Name = connectionStringModel.Name;
                connectionStringData.DatabaseName = connectionStringModel.DatabaseName;
                connectionStringData.ServerName = connectionStringModel.ServerName;
                connectionStringData.UserName = connectionStringModel.UserName;
                connectionStringData.HashedPassword = connectionStringModel.HashedPassword;
                connectionStringData.IsActive = connectionStringModel.IsActive;
                connectionStringData.CreatedUser = connectionStringModel.CreatedUser;
                // CreatedAt uses the server's local time, not UTC. UpdatedAt and UpdatedUser stay
                // unset until UpdateConnectionString runs.
                connectionStringData.CreatedAt = DateTime.Now;
                // New rows always start as not deleted.
                connectionStringData.IsDeleted = false;

                AddNew(connectionStringData);
                // The ID is read from the entity after AddNew returns, so it is the
                // database-generated key only if AddNew has saved the row by then.
                return connectionStringData.ConnectionStringID;
            }
            catch (DbEntityValidationException ex)
            {
                // Validation failures are logged and reported as a return value of 0 instead of an
                // exception, so callers must treat 0 as not added.
                var errorMessages = string.Empty;

                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    // Each entity's header line is assigned rather than appended. When several
                    // entities fail, the logged text holds only the last entity's header and
                    // property errors.
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // Adds one line per failing property under the current header, naming the
                        // property and its validation message.
                        errorMessages +=
                            Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling lErrorLog = new ErrorLogHandling();
                lErrorLog.SaveError("", "System", "ConnectionStringRepository/AddNewConnectionString", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);


                return 0;
            }
            catch (Exception ex)
            {
                // Any other exception is thrown again without being logged here, unlike in the
                // read methods.
                throw ex;
            }
        }

        public bool UpdateConnectionString(ConnectionStringModel connectionStringModel)
        {
            try
            {
                // Loads the tracked entity so that the changes below apply to the existing row
                // with this ID.
                ConnectionString connectionStringData = (from connectionStringobj in dataContext.ConnectionStrings
                                      where connectionStringobj.ConnectionStringID == connectionStringModel.ConnectionStringID
                                        select connectionStringobj).FirstOrDefault();
                // Every editable column is overwritten from the model, so fields the caller leaves
                // null are written as null. CreatedAt and CreatedUser are not touched, which keeps
                // the original audit values.
                connectionStringData.ConnectionStringID = connectionStringModel.ConnectionStringID;
                connectionStringData.Name = connectionStringModel.Name;
                connectionStringData.DatabaseName = connectionStringModel.DatabaseName;
                connectionStringData.ServerName = connectionStringModel.ServerName;
                connectionStringData.UserName = connectionStringModel.UserName;
                connectionStringData.HashedPassword = connectionStringModel.HashedPassword;
                connectionStringData.IsActive = connectionStringModel.IsActive;
                // Updating always clears IsDeleted, so saving a soft-deleted row brings it back
                // into both lists and into the duplicate check.
                connectionStringData.IsDeleted = false;
                connectionStringData.UpdatedUser = connectionStringModel.UpdatedUser;
                connectionStringData.UpdatedAt = DateTime.Now;
                Update(connectionStringData);
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                var errorMessages = string.Empty;

                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages +=
                            Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling lErrorLog = new ErrorLogHandling();
                lErrorLog.SaveError("", "System", "ConnectionStringRepository/UpdateConnectionString", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);

                // As in AddNewConnectionString, validation errors come back as false rather than
                // as an exception. True is returned only after Update completes without throwing.
                return false;

            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        public bool DeleteConnectionString(int connectionStringId)
        {
            ConnectionString connectionstringdata1;
            try
            {
                // GetBy finds the row through the base class. If no row matches, the method
                // changes nothing and still returns true.
                ConnectionString connectionStringdata = GetBy(cp => cp.ConnectionStringID == connectionStringId);
                if (connectionStringdata != null)
                {
                    // Reads the same ID again from dataContext as a second existence check. False
                    // is returned only when GetBy found the row but this query did not.
                    connectionstringdata1 = (from cp in dataContext.ConnectionStrings where cp.ConnectionStringID == connectionStringdata.ConnectionStringID select cp).FirstOrDefault();
                    if (connectionstringdata1 != null)
                    {
                        // This delete only clears IsActive. The row leaves
                        // GetAllActiveConnectionStrings but still appears in
                        // GetAllConnectionStrings and in the lookup by ID.
                        // UpdateIsDeletedConnectionString is the call that hides it from both
                        // lists.
                        connectionStringdata.IsActive = false;
                        Update(connectionStringdata);
                    }
                    else
                    {
                        return false;

                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling lErrorLog = new ErrorLogHandling();
                lErrorLog.SaveError("", "System", "ConnectionStringRepository/DeleteConnectionString", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete ConnectionString");

                throw ex;
            }
        }

        public bool IsConnectionStringExists(int connectionStringId, string connectionStringName, string serverName, string databaseName)
        {
            try
            {
                // Returns true when another non-deleted row has the same name, server and
                // database. The ID test stops an edited row from counting as its own duplicate.
                // Example: row 5 is "Main" on srv/db. Asking with ID 5 and those values gives
                // false, and asking with any other ID gives true.
                return GetifAny(f => f.ConnectionStringID != connectionStringId && f.Name == connectionStringName && f.ServerName == serverName && f.DatabaseName == databaseName && f.IsDeleted == false);
            }
            catch (Exception ex)
            {
                ErrorLogHandling lErrorLog = new ErrorLogHandling();
                lErrorLog.SaveError("", "System", "ConnectionStringRepository/IsConnectionStringExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is ConnectionString Exists Or Not");

                throw ex;
            }
        }

        public bool UpdateIsDeletedConnectionString(int connectionStringId)
        {
            try
            {
                // Performs a soft delete: the row stays in the table with IsDeleted set. It
                // disappears from both lists and from the duplicate check, while the lookup by ID
                // still finds it. IsActive is left as it was.
                ConnectionString connectionString = dataContext.ConnectionStrings.FirstOrDefault(l => l.ConnectionStringID == connectionStringId);
                if (connectionString != null)
                {
                    connectionString.IsDeleted = true;
                    Update(connectionString);
                    return true;
                }
                // An unknown ID is reported as false rather than as an exception.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling lErrorLog = new ErrorLogHandling();
                lErrorLog.SaveError("", "System", "ConnectionStringRepository/UpdateIsDeletedConnectionString", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted ConnectionString");
                throw ex;
            }
        }

        //Check Connection in SQl Server is available or not
        public string CheckConnectionAvaliable(ConnectionStringModel connectionStringModel)
        {
            try
            {
                // SqlConnectionStringBuilder throws on null property values, hence the ??
                // string.Empty fallbacks. With IntegratedSecurity not set, the connection uses SQL
                // Server authentication with the given user name and password.
                SqlConnectionStringBuilder conBuilder = new SqlConnectionStringBuilder();
                conBuilder.DataSource = connectionStringModel.ServerName ?? string.Empty;
                conBuilder.InitialCatalog = connectionStringModel.DatabaseName ?? string.Empty;
                conBuilder.UserID = connectionStringModel.UserName ?? string.Empty;
                // The HashedPassword value is sent to the server as the password exactly as the
                // model holds it.
                conBuilder.Password = connectionStringModel.HashedPassword ?? string.Empty;
                // The pool sizes become part of the connection string text, and ADO.NET keys its
                // connection pools on that exact text.
                conBuilder.MinPoolSize = 10;
                conBuilder.MaxPoolSize = 200;
                string conSQl = conBuilder.ConnectionString;
                using (SqlConnection myConnectionSQl = new SqlConnection(conSQl))
                {
                    // Opening the connection is the actual test. A bad server, database or login
                    // makes Open throw, and the catch turns that into a returned message.
                    myConnectionSQl.Open();
                    myConnectionSQl.Close();
                    // Success is signalled by the string "true", so callers must compare against
                    // that literal. Any other value is an error message.
                    return "true";
                }
            }
            catch (Exception ex)
            {

                ErrorLogHandling lErrorLog = new ErrorLogHandling();

                // Every exception, including one raised while building the string, is returned as
                // its message text instead of being thrown again.
                return ex.Message.ToString();
            }
        }


    }
}
