/*
 * Lists the columns of one module as ModuleColumnModel items that hold only the column name and
 * ID, logging and rethrowing any query error.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class ModuleColumnRepository : BaseRepository<ModuleColumn, CalvoVioDBContext>, IModuleColumnRepository
    {
        public IList<ModuleColumnModel> GetAllModuleColumnByModuleId(int moduleId)
        {
            try
            {
                #region Implementation
                // No OrderBy is applied, so rows come in whatever order the database returns them.
                // An unknown moduleId gives an empty list.
                var dataList = dataContext.ModuleColumns.Where(column => column.ModuleID == moduleId).Select(column =>
                    new ModuleColumnModel
                    {
                        ColumnName = column.ColumnName,
                        ModuleColumnID = column.ModuleColumnID
                    }).ToList();
                return dataList;
                #endregion
            }
            catch (Exception ex)
            {

                // The error is saved under this method's name before the exception is rethrown, so
                // callers still see the failure.
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "ModuleColumnRepository/GetAllModuleColumnByModuleId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllModuleColumnByModuleId");
                throw ex;
            }
        }
    }
}
