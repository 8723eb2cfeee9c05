/*
 * Contract for stored connection strings: list all or active, fetch by id, add, update, delete,
 * and an UpdateIsDeleted call. Existence is checked on name, server and database together with an
 * id.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IConnectionStringRepository
    {
        IList<ConnectionStringModel> GetAllConnectionStrings();
        IList<ConnectionStringModel> GetAllActiveConnectionStrings();
        ConnectionStringModel GetConnectionStringByConnectionStringID(int connectionStringId);
        int AddNewConnectionString(ConnectionStringModel connectionStringModel);
        bool UpdateConnectionString(ConnectionStringModel connectionStringModel);
        bool DeleteConnectionString(int connectionStringId);
        bool IsConnectionStringExists(int connectionStringId, string connectionStringName, string serverName, string databaseName);
        /// <summary>
        /// Takes a whole model and returns a string rather than a bool.
        /// </summary>
        string CheckConnectionAvaliable(ConnectionStringModel connectionStringModel);
        bool UpdateIsDeletedConnectionString(int connectionStringId);
    }
}
