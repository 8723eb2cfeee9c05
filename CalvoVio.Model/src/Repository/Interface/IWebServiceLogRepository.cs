/*
 * Declares web service log access: a paged and filtered list, a full list, lookup, add, update and
 * delete.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWebServiceLogRepository
    {
        /// <summary>
        /// Takes paging as two ints, the current page and entry limit, then four text filters and a
        /// sort column and order, all as strings.
        /// </summary>
        IList<WebserviceLogModel> GetAllWebServiceLog(int currentPage, int entryLimit, string EmailAddress, string IPAddress, string Status, string ActionName, string SortName, string SortOrder);
        WebserviceLogModel GetWebserviceLogByWebserviceLogID(int logId);
        int AddNewWebserviceLog(WebserviceLogModel webserviceLogModel);
        /// <summary>
        /// Takes a bool flag beside the model, which the signature gives no meaning.
        /// </summary>
        bool UpdateWebserviceLog(WebserviceLogModel webserviceLogModel, bool flag);
        bool DeleteWebserviceLog(int logID);
        IList<WebserviceLogModel> GetAllWebServiceLogList();
    }
}
