/*
 * Loads every report viewer as a SystemReportViewerModel, copying only its ID and name, and sorts
 * the list by name. A failed query is written to the error log and then rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System.Linq.Expressions;

namespace CalvoVio.Model.Repository
{
    public class SystemReportViewerRepository : BaseRepository<SystemReportViewer, DAL.CalvoVioDBContext>, ISystemReportViewerRepository
    {
        #region ISystemReportViewerRepository Members

        public IList<SystemReportViewerModel> GetAllSystemReportViewer()
        {
            try
            {
                // The query and its ordering run in the database when ToList enumerates it. The
                // caller gets a new list, which is empty if the table has no rows.
                return dataContext.SystemReportViewers.Select(viewer => new SystemReportViewerModel()
                {
                    ReportViewerID = viewer.ReportViewerID,
                    ReportViewerName = viewer.ReportViewerName
                }).OrderBy(r => r.ReportViewerName).ToList();
            }
            catch (Exception ex)
            {
                // The error is logged with this method's path before being rethrown to the caller.
                ErrorLogHandling eh = new ErrorLogHandling();
                eh.SaveError("", "System", "SystemReportViewerRepository/GetAllSystemReportViewer", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All System Report Viewer.");
                throw ex;
            }
        }

        #endregion

    }
}
