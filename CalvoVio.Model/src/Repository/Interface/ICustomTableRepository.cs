/*
 * Contract for custom table definitions: list all or active, fetch by id, add, update, delete, and
 * an UpdateIsDeleted call. Three existence checks are each scoped by connection string id: one on
 * a table name, one via IsCustomTableExists, and one on the original table name.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository.Interface
{
    public interface ICustomTableRepository
    {
        IList<CustomTableModel> GetAllCustomTables();
        IList<CustomTableModel> GetAllActiveCustomTables();

        CustomTableModel GetCustomTableByCustomTableID(int customTableId);

        /// <summary>
        /// A second fetch by the same id, returning the original form of the table.
        /// </summary>
        CustomTableModel GetOriginalCustomTableByCustomTableID(int customTableId);

        int AddNewCustomTable(CustomTableModel customTableModel);

        bool UpdateCustomTable(CustomTableModel customTableModel);

        bool DeleteCustomTable(int customTableId);

        bool IsCustomTableNameExists(int customTableId, string customTableName, int connectionStringId);

        bool IsCustomTableExists(int customTableId, string customTableName, int connectionStringId);

        bool IsCustomTableOriginalTableExists(int customTableId, string originalTableName, int connectionStringId);

        bool UpdateIsDeletedCustomTable(int customTableId);

        /// <summary>
        /// Checks a table's connection string given only the table id.
        /// </summary>
        bool CheckConnectionString(int customTableId);
    }
}
