/*
 * Reads the system constraint rows whose KeyField equals a given value and returns them as
 * SystemConstraintModel objects sorted by SystemConstraintName. One query against the dataContext
 * member filters, projects, orders and materializes the rows inside a try block. If anything in it
 * fails, the error is written through ErrorLogHandling and the exception goes back to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using System.Data.SqlClient;
using System.Data.Entity.Infrastructure;
using System.Data;
using Newtonsoft.Json;
using CalvoVio.ErrorHanddling;
using System.Diagnostics;
using System.Web.Configuration;

namespace CalvoVio.Model.Repository
{
    public partial class SystemConstraintRepository : BaseRepository<SystemConstraint, CalvoVioDBContext>, ISystemConstraintRepository
    {

        /// <summary>
        /// Returns every matching row, or an empty list when none match. Rows with the same
        /// SystemConstraintName have no defined order among themselves.
        /// </summary>
        public IList<SystemConstraintModel> GetSystemConstraintByKeyFieldName(string keyField)
        {
            // This is only assigned on success, so the catch path never reads it.
            List<SystemConstraintModel> queryResulArray;
            ErrorLogHandling logError;
            try
            {
                // The Where, Select, OrderBy chain stays a query until ToList runs it, so
                // filtering and sorting happen in one database round trip. Projecting into
                // SystemConstraintModel means the caller gets plain models rather than entities
                // tracked by the context. Every column is copied, including UserName and Password,
                // so any field added to the entity must also be added here to reach callers.
                queryResulArray = dataContext.SystemConstraints.Where(systemConstraint => systemConstraint.KeyField == keyField).Select(systemConstraint => new SystemConstraintModel()
                {
                    SystemConstraintID = systemConstraint.SystemConstraintID,
                    SystemConstraintName = systemConstraint.SystemConstraintName,
                    SystemConstraintType = systemConstraint.SystemConstraintType,
                    KeyField = systemConstraint.KeyField,
                    KeyValue = systemConstraint.KeyValue,
                    IsActive = systemConstraint.IsActive,
                    CreatedAt = systemConstraint.CreatedAt,
                    CreatedUser = systemConstraint.CreatedUser,
                    UpdatedAt = systemConstraint.UpdatedAt,
                    UpdatedUser = systemConstraint.UpdatedUser,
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
                    ExternalProgramID = systemConstraint.ExternalProgramID
                }).OrderBy(s => s.SystemConstraintName).ToList();
                // The list is fully loaded at this point, so the caller can use it after the
                // context is gone.
                return queryResulArray;
            }
            catch (Exception ex)
            {
                logError = new ErrorLogHandling();
                // Records this method's path and the exception's message and stack trace before
                // the exception leaves this method.
                logError.SaveError("", "System", "SystemConstraintRepository/GetSystemConstraintByKeyFieldName", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get System Constraint By Key Field Name.");
                // Rethrowing makes callers see the failure instead of an empty list.
                throw ex;
            }
        }     
    }
}
