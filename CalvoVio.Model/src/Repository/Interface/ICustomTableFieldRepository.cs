/*
 * Contract for the fields of custom tables: list all fields, all or only active fields of one
 * table, fetch, add, update or delete one field, delete every field of a table at once, check a
 * name within a table, and update a field's order.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface ICustomTableFieldRepository
    {
        IList<CustomTableFieldModel> GetAllCustomTableFields();
        IList<CustomTableFieldModel> GetAllActiveCustomTableFieldByCustomTableId(int customTableId);
        /// <summary>
        /// Takes a whole table model and a connection string id instead of a table id.
        /// </summary>
        IList<CustomTableFieldModel> GetAllCustomTableFieldByOriginalCustomTableId(CustomTableModel customTableData, int connectionStringId);
        IList<CustomTableFieldModel> GetAllCustomTableFieldByCustomTableId(int customTableId);
        CustomTableFieldModel GetCustomTableFieldByCustomTableFieldID(int customTableFieldId);
        int AddNewCustomTableField(CustomTableFieldModel CustomTableFieldModel);
        bool UpdateCustomTableField(CustomTableFieldModel CustomTableFieldModel);
        bool DeleteCustomTableField(int customTableFieldId);
        bool DeleteCustomTableFieldByCustomTableId(int customTableId);
        bool IsCustomTableFieldExists(int customTableFieldId, int customTableId, string Name);
        bool UpdateCustomTableFieldOrder(CustomTableFieldModel customTableFieldModel);
    }
}
