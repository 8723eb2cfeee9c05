/*
 * Looks up a single system-constraint record whose key field and name both equal the given values,
 * and copies its columns into a SystemConstraintModel. The filter, projection, ordering and
 * FirstOrDefault are built as one deferred query, so nothing is read until FirstOrDefault runs. A
 * failure anywhere in that query is written to the error log and then thrown again to the caller.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Linq;
using OfficeOpenXml;
using OfficeOpenXml.Table;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository Name = System Constraint
    /// </summary>
    public partial class SystemConstraintRepository : BaseRepository<SystemConstraint, CalvoVioDBContext>, ISystemConstraintRepository
    {
        /// <summary>
        /// Returns null when no row matches both values. If several rows match, they all share the
        /// same name, so the OrderBy on name cannot tell them apart and which row comes first is
        /// left to the data source.
        /// </summary>
        public SystemConstraintModel GetSystemConstraintByKeyFieldAndName(string keyField, string systemConstraintName)
        {
            // Has no initial value. The try block either assigns it or leaves through the catch's
            // throw, so it is always assigned by the return.
            SystemConstraintModel objSystemConstraintVM;
            try
            {
                // Both comparisons must hold. A row with the right key field but another name is
                // not returned, and neither is a row with the right name but another key field.
                objSystemConstraintVM = dataContext.SystemConstraints.Where(systemConstraint => systemConstraint.KeyField == keyField && systemConstraint.SystemConstraintName == systemConstraintName).Select(systemConstraint => new SystemConstraintModel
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
                    EndpointURL = systemConstraint.EndpointURL,
                    UserName = systemConstraint.UserName,
                    Password = systemConstraint.Password,
                    Domain = systemConstraint.Domain,
                    DomainGUID = systemConstraint.DomainGUID,
                    ExternalProgramID = systemConstraint.ExternalProgramID,
                    TimeZoneID = systemConstraint.TimeZoneID
                }).OrderBy(b => b.SystemConstraintName).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling objLog = new ErrorLogHandling();
                // The log entry records this method's path, the stack trace and message of the
                // caught exception, and a fixed description of the operation.
                objLog.SaveError("", "System", "SystemConstraintRepository/GetSystemConstraintByKeyFieldAndName", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get System Constraint By Key Field And Name.");
                // Throwing again means callers never get null for a failed query, so null only
                // ever means no match.
                throw ex;
            }
            // Callers must check this value for null before using it.
            return objSystemConstraintVM;
        }
    }
}
