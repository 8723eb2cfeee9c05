/*
 * Returns the tabs linked to one security key as ManageTabModel DTOs sorted by name, logging any
 * query failure through ErrorLogHandling before rethrowing it.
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
    public class ManageTabRepository : BaseRepository<ManageTab, CalvoVioDBContext>, IManageTabRepository
    {
        /// <summary>
        /// Filtering, projection and sorting run as one query. An id with no tabs yields an empty
        /// list, not null.
        /// </summary>
        public IList<ManageTabModel> GetTabListBySecurityKeyID(int id)
        {
            try
            {
                #region Implementation

                // ToList runs the query here, inside the try, so database errors are caught below.
                // A deferred query would fail later, outside it.
                var listTabModel = dataContext.ManageTabs.Where(tab => tab.SecurityKeyID == id).Select(tab =>
                   new ManageTabModel
                   {
                       TabID = tab.TabID,
                       TabName = tab.TabName,
                       SecurityKeyID = tab.SecurityKeyID
                   }).OrderBy(t => t.TabName).ToList();
                return listTabModel;
                #endregion

            }
            catch (Exception ex)
            {
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "ManageTabRepository/GetTabListBySecurityKeyID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Tab List By Security Key ID");
                throw ex;


            }



        }
    }
}
