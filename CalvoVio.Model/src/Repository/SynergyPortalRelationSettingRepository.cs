/*
 * Loads relation-setting rows through the dataContext inherited from the base repository and maps
 * each row into a SynergyPortalRelationSettingModel with ten fields. These cover the data source,
 * database and connection details, plus the key, visible, where and sort columns. One method lists
 * every row ordered by DataSourceName, and the other looks up a single row by its ID. Both methods
 * repeat the same field mapping, so a column added to the model must be mapped in both
 * projections. Failures are logged through ErrorLogHandling before being rethrown.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using CalvoVio.ErrorHanddling;
using CalvoVio.DAL;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL.Entity;
using System.Linq.Expressions;


namespace CalvoVio.Model.Repository
{
    public class SynergyPortalRelationSettingRepository : BaseRepository<SynergyPortalRelationSearchSetting, CalvoVioDBContext>, ISynergyPortalRelationSettingRepository
    {

        /// <summary>
        /// Get all synergyportalrelationsetting from the table
        /// </summary>
        public IList<SynergyPortalRelationSettingModel> GetAllSynergyPortalRelationSetting()
        {
            try
            {
                // Select, OrderBy and ToList are chained so the mapping and the sort on
                // DataSourceName are part of one query that runs only when ToList is called; with
                // no rows the result is an empty list.
                return dataContext.SynergyPortalRelationSettings.Select(synergyrelation => new SynergyPortalRelationSettingModel
                {
                     SynergyPortalRelationSettingID = synergyrelation.SynergyPortalRelationSettingID,
                     DataSourceName = synergyrelation.DataSourceName,
                     VisibleColumnName = synergyrelation.VisibleColumnName,
                     SortOrder = synergyrelation.SortOrder,
                     SortOrderColumn = synergyrelation.SortOrderColumn,
                     ConditionCaseSensitive = synergyrelation.ConditionCaseSensitive,
                     DatabaseConnection = synergyrelation.DatabaseConnection,
                     KeyColumnName = synergyrelation.KeyColumnName,
                     DatabaseName = synergyrelation.DatabaseName,
                     WhereColumnName = synergyrelation.WhereColumnName,

                }).OrderBy(s => s.DataSourceName).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                // Logging happens before the rethrow, so if SaveError itself throws, that
                // exception propagates instead of the original one.
                log.SaveError("", "System", "SynergyPortalRelationSettingRepository/GetAllSynergyPortalRelationSetting", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllSynergyPortalRelationSetting");
                throw ex;
            }
        }

        /// <summary>
        /// Get the synergyportalrelationsetting with the id from the table
        /// </summary>
        public SynergyPortalRelationSettingModel GetAllSynergyPortalRelationSettingById(int id)
        {
            try
            {
                // Where filters on SynergyPortalRelationSettingID, and FirstOrDefault yields null
                // when no row matches, so callers must check for null before reading any field.
                return dataContext.SynergyPortalRelationSettings.Where(synergyrelation => synergyrelation.SynergyPortalRelationSettingID == id).Select(synergyrelation => new SynergyPortalRelationSettingModel
                {
                     SynergyPortalRelationSettingID = synergyrelation.SynergyPortalRelationSettingID,
                     DataSourceName = synergyrelation.DataSourceName,
                     VisibleColumnName = synergyrelation.VisibleColumnName,
                     SortOrder = synergyrelation.SortOrder,
                     SortOrderColumn = synergyrelation.SortOrderColumn,
                     ConditionCaseSensitive = synergyrelation.ConditionCaseSensitive,
                     DatabaseConnection = synergyrelation.DatabaseConnection,
                     KeyColumnName = synergyrelation.KeyColumnName,
                     DatabaseName = synergyrelation.DatabaseName,
                     WhereColumnName = synergyrelation.WhereColumnName,

                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SynergyPortalRelationSettingRepository/GetAllSynergyPortalRelationSettingById", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllSynergyPortalRelationSettingById");
                throw ex;
            }
        }

    }
}
