/*
 * Reads the system constraint settings tied to a report viewer and checks whether a report viewer
 * is already claimed by another constraint. The lookup projects the SystemConstraints table from
 * dataContext straight into a SystemConstraintModel, so the caller gets report viewer flags, file
 * and email limits and endpoint credentials in one object. The existence check passes a predicate
 * to GetifAny, inherited from the base repository. Both methods log any exception through
 * ErrorLogHandling and then rethrow it, so callers still see the failure.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using System;
using System.Linq;
using System.Linq.Expressions;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    public partial class SystemConstraintRepository : BaseRepository<SystemConstraint, CalvoVioDBContext>, ISystemConstraintRepository
    {
        /// <summary>
        /// Get SystemConstraint By Report Viewer.
        /// </summary>
        /// <param name="reportViewer"></param>
        /// <returns></returns>
        public SystemConstraintModel GetSystemConstraintByReportViewer(int reportViewer)
        {
            // On any failure, the error is logged before being rethrown, so the caller must handle
            // the exception itself.
            try
            {
                // The Where runs before the projection and the OrderBy runs on the projected name,
                // so the query is filtered, mapped, sorted and limited in that order. If several
                // rows share the viewer id, the one whose SystemConstraintName sorts first wins;
                // for example, names "Beta" and "Alpha" on viewer 3 return "Alpha".
                SystemConstraintModel SystemConstraintData = dataContext.SystemConstraints.Where(systemConstraint => systemConstraint.ReportViewerID == reportViewer)
                                        .Select(systemConstraint => new SystemConstraintModel
                                        {
                                            SystemConstraintID = systemConstraint.SystemConstraintID,
                                            SystemConstraintName = systemConstraint.SystemConstraintName,
                                            SystemConstraintType = systemConstraint.SystemConstraintType,
                                            IsActive = systemConstraint.IsActive,
                                            CreatedAt = systemConstraint.CreatedAt,
                                            CreatedUser = systemConstraint.CreatedUser,
                                            UpdatedAt = systemConstraint.UpdatedAt,
                                            UpdatedUser = systemConstraint.UpdatedUser,
                                            KeyField = systemConstraint.KeyField,
                                            KeyValue = systemConstraint.KeyValue,
                                            Description = systemConstraint.Description,
                                            ReportViewerID = systemConstraint.ReportViewerID,

                                            //Report viewer properties

                                            EnableExportButton = systemConstraint.EnableExportButton,
                                            EnablePrintButton = systemConstraint.EnablePrintButton,
                                            EnableSearchField = systemConstraint.EnableSearchField,
                                            EnablePaging = systemConstraint.EnablePaging,
                                            EnableRefreshButton = systemConstraint.EnableRefreshButton,
                                            EnableToolbar = systemConstraint.EnableToolbar,
                                            EnableCollapseToolbar = systemConstraint.EnableCollapseToolbar,
                                            ViewReportButtonAlignment = systemConstraint.ViewReportButtonAlignment,
                                            IsBackButton = systemConstraint.IsBackButton,
                                            IsChangeModule = systemConstraint.IsChangeModule,
                                            LeftMenuItem = systemConstraint.LeftMenuItem,
                                            IsCloseTabBrowser = systemConstraint.IsCloseTabBrowser,
                                            SecurityKeyID = systemConstraint.SecurityKeyID,
                                            IsPageReload = systemConstraint.IsPageReload,
                                            DocumentTypeID = systemConstraint.DocumentTypeID,
                                            MaximumEmailSize = systemConstraint.MaximumEmailSize,
                                            MaximumFileSize = systemConstraint.MaximumFileSize,
                                            TimeZoneID = systemConstraint.TimeZoneID,
                                            EndpointURL = systemConstraint.EndpointURL,
                                            UserName = systemConstraint.UserName,
                                            Password = systemConstraint.Password,
                                            Domain = systemConstraint.Domain,
                                            DomainGUID = systemConstraint.DomainGUID,
                                            ExternalProgramID = systemConstraint.ExternalProgramID
                                        }).OrderBy(b => b.SystemConstraintName).FirstOrDefault();

                // The result is null when no row has this ReportViewerID, so callers must check
                // for null before reading flags such as EnablePaging.
                return SystemConstraintData;
            }
            catch (Exception ex)
            {
                // A new logger is created for each failure, and no state is kept between calls.
                ErrorLogHandling objError = new ErrorLogHandling();
                // The logged fields give the method path, the exception's stack trace and message,
                // and a fixed text that says where the error happened.
                objError.SaveError("", "System", "SystemConstraintRepository/GetSystemConstraintByReportViewer", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get System Constraint By Report Viewer.");
                // Rethrowing after logging sends the error to the caller instead of returning a
                // default value.
                throw ex;
            }
        }


        /// <summary>
        /// Is Report Viewer SystemContraint Exists
        /// </summary>
        /// <param name="systemConstraintId"></param>
        /// <param name="reportViewerId"></param>
        /// <returns></returns>
        public bool IsReportViewerSystemContraintExists(int systemConstraintId, int reportViewerId)
        {
            // Catching here only adds logging, and the exception is still rethrown.
            try
            {
                // The row whose id equals systemConstraintId is left out, so a record being edited
                // is not counted against itself. For example, call (5, 3) while rows 5 and 8 both
                // use viewer 3: row 5 is skipped, row 8 matches, and the method returns true. An
                // id that no row has makes every row with that viewer count.
                return GetifAny(s => s.SystemConstraintID != systemConstraintId && s.ReportViewerID == reportViewerId);
            }
            catch (Exception ex)
            {
                // The logging here follows the same steps as the lookup method above.
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "WebFormFieldRepository/IsReportViewerSystemContraintExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Report Viewer System Contraint Exists Or Not");
                // The exception goes on to the caller, so a failed check never reads as false.
                throw ex;
            }
        }
    }
}
