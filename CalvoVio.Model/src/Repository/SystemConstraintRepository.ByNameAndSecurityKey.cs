using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using CalvoVio.DAL;
using CalvoVio.ErrorHanddling;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;

namespace CalvoVio.Model.Repository
{
    public partial class SystemConstraintRepository : BaseRepository<SystemConstraint, CalvoVioDBContext>, ISystemConstraintRepository
    {
        /// <summary>
        /// Looks up one system constraint by its exact name within a single security key and
        /// returns it as a SystemConstraintModel. It returns null when no row has both that name
        /// and that SecurityKeyID, so callers must check for null before reading fields. Failures
        /// reach the caller as exceptions rather than as a null result.
        /// </summary>
        public SystemConstraintModel GetSystemConstraintNameWithSecurityKey(string systemConstraintName, int SecurityKeyID)
        {
            // The try covers the whole query: filtering, projection and the FirstOrDefault call
            // that runs it. Any error raised while reading or mapping rows is therefore logged
            // below before it leaves this method.
            try
            {
                // Both conditions must hold, so a constraint with the same name under a different
                // security key is never returned. For example, asking for a name under key 5
                // ignores an identically named row stored under key 7. The Select copies every
                // listed column straight across into a new model, with no conversion or defaults.
                // A column added to the entity but not listed here stays at its default in the
                // returned model. FirstOrDefault yields at most one model. If several rows share
                // the name and key, only the first in the ordered sequence comes back and the
                // others are dropped.
                return dataContext.SystemConstraints.Where(systemConstraint => systemConstraint.SystemConstraintName == systemConstraintName && systemConstraint.SecurityKeyID == SecurityKeyID).Select(systemConstraint => new SystemConstraintModel()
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
                // A fresh ErrorLogHandling instance is created for each failure, so no logging
                // state is kept on the repository between calls.
                ErrorLogHandling errorHandling = new ErrorLogHandling();


                // The log entry records the category "System", this method's path, the exception's
                // stack trace and message, and a fixed description. Together these let the entry
                // be traced back to this lookup. The first argument is passed as an empty string.
                errorHandling.SaveError("", "System", "SystemConstraintRepository/GetSystemConstraintNameWithSecurityKey", ex.StackTrace.ToString(),
                       ex.Message.ToString(), "Error generating at Get System Constraint Name With Security Key.");
                // The exception is rethrown after logging so the caller still sees the failure. As
                // a result, a null return only ever means that nothing matched, never that the
                // query failed.
                throw ex;
            }
        }
    }
}
