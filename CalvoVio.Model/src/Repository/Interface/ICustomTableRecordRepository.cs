/*
 * Contract for rows of a custom table, addressed by table id: a paged, sorted, searchable read
 * into a DataTable, string-returning add and update taking a dynamic record, and delete by record
 * id.
 */
using CalvoVio.Model.DTO;
using System.Data;
namespace CalvoVio.Model.Repository.Interface
{
    public interface ICustomTableRecordRepository
    {
        DataTable GetAllCustomTableRecordByCustomTableId(int customTableId, string SearchData, bool sortOrder, string sortName, int pageNumber, int pageSize);

        string AddCustomTableRecord(int customTableId, dynamic customTableRecord);

        string UpdateCustomTableRecord(int customTableId, dynamic customTableRecord);

        bool DeleteCustomTableRecord(int customTableId, int customTableRecordId);
    }
}
