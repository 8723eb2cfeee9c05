/*
 * Reads search-setting rows through the inherited dataContext and turns each row into a
 * SynergyPortalRelationSearchSettingModel that holds only the ID, RegEx and SearchColumnName. One
 * method returns every row sorted by column name. The other returns the row that matches an ID, or
 * null when no row matches. Both log any failure through ErrorLogHandling and then rethrow it, so
 * callers still receive the exception.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using CalvoVio.ErrorHanddling;
using CalvoVio.DAL;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System.Linq.Expressions;

namespace CalvoVio.Model.Repository
{
    public class SynergyPortalRelationSearchSettingRepository : BaseRepository<SynergyPortalRelationSettingRepository, CalvoVioDBContext>, ISynergyPortalRelationSearchSettingRepository
    {
        /// <summary>
        /// Get all synergyportalrelationsearchsetting from them table
        /// </summary>
        public IList<SynergyPortalRelationSearchSettingModel> GetAllSynergyPortalRelationSearchSetting()
        {
            try
            {
                // The projection is built into the query, so only the three mapped columns are
                // read. The ordering by SearchColumnName is applied before ToList runs the query,
                // and an empty table gives an empty list rather than null.
                return dataContext.SynergyPortalRelationSearchSettings.Select(synergyportalrelation => new SynergyPortalRelationSearchSettingModel
                {
                     SynergyPortalRelationSearchSettingID = synergyportalrelation.SynergyPortalRelationSearchSettingID,
                     RegEx = synergyportalrelation.RegEx,
                     SearchColumnName = synergyportalrelation.SearchColumnName,

                }).OrderBy(s => s.SearchColumnName).ToList();

               
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                // The location string and the message identify this method in the error log; the
                // first two arguments are the same constant values in every call in these files.
                log.SaveError("", "System", "SynergyPortalRelationSearchSettingRepository/GetAllSynergyPortalRelationSearchSetting", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllSynergyPortalRelationSearchSetting");
                throw ex;
            }
        }

        /// <summary>
        /// Get a single synergyportalrelationsearchsetting from the table
        /// </summary>
        public SynergyPortalRelationSearchSettingModel GetSynergyPortalRelationSearchSettingByID(int columnId)
        {
            try
            {
                // FirstOrDefault returns null when no row has this ID, for example a columnId of 0
                // with no such row; if several rows shared the ID, only the first match would come
                // back.
                return dataContext.SynergyPortalRelationSearchSettings.Where(synergyportalrelation => synergyportalrelation.SynergyPortalRelationSearchSettingID == columnId).Select(synergyportalrelation => new SynergyPortalRelationSearchSettingModel
                {
                     SynergyPortalRelationSearchSettingID = synergyportalrelation.SynergyPortalRelationSearchSettingID,
                     RegEx = synergyportalrelation.RegEx,
                     SearchColumnName = synergyportalrelation.SearchColumnName,

                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "SynergyPortalRelationSearchSettingRepository/GetSynergyPortalRelationSearchSettingByID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetSynergyPortalRelationSearchSettingByID");
                throw ex;
            }
        }
    }
}
