/*
 * Reads a single system constraint by its ID as a SystemConstraintModel, and inserts a new one
 * built from such a model. The read projects entity columns straight into the model inside the
 * query. The insert copies the model onto a new SystemConstraint entity, fills defaults for unset
 * display flags, and hands it to the base repository's AddNew. Both methods log any exception
 * through ErrorLogHandling and then rethrow it, so callers still see the failure.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Linq;
namespace CalvoVio.Model.Repository
{
    public partial class SystemConstraintRepository : BaseRepository<SystemConstraint, CalvoVioDBContext>, ISystemConstraintRepository
    {
        /// <summary>
        /// Gets System Constraint By System Constraint ID
        /// </summary>
        /// <param name="systemConstraintId"></param>
        /// <returns></returns>
        public SystemConstraintModel GetSystemConstraintBySystemCostraintID(int systemConstraintId)
        {
            // Any failure while building or running the query is logged below and then rethrown.
            try
            {
                // The filter and projection run as one query, so only the listed columns are read,
                // including the EndpointURL, UserName and Password values. OrderBy by name only
                // decides which row FirstOrDefault takes if more than one row shares the ID. When
                // no row matches, FirstOrDefault yields null.
                var systemConstraintDetails = dataContext.SystemConstraints.Where(systemConstraint => systemConstraint.SystemConstraintID == systemConstraintId).Select(systemConstraint => new SystemConstraintModel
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
                    MaximumFileSize = systemConstraint.MaximumFileSize,
                    MaximumEmailSize = systemConstraint.MaximumEmailSize,
                    TimeZoneID = systemConstraint.TimeZoneID,
                    EndpointURL = systemConstraint.EndpointURL,
                    UserName = systemConstraint.UserName,
                    Password = systemConstraint.Password,
                    Domain = systemConstraint.Domain,
                    DomainGUID = systemConstraint.DomainGUID,
                    ExternalProgramID = systemConstraint.ExternalProgramID
                }).OrderBy(b => b.SystemConstraintName).FirstOrDefault();
                // Null means no constraint has that ID, so callers must check before using the
                // result.
                return systemConstraintDetails;
            }
            catch (Exception ex)
            {
                // Logs with an empty first argument, "System", the method path, the stack trace,
                // the message and a fixed description.
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "SystemConstraintRepository/GetSystemConstraintBySystemCostraintID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get System Constraint By System Costraint ID.");
                // Rethrows after logging, so the caller still has to handle the failure.
                throw ex;
            }
        }
        /// <summary>
        /// Add New System Constraint
        /// </summary>
        /// <param name="systemConstraintModel"></param>
        /// <returns></returns>
        public int AddNewSystemConstraint(SystemConstraintModel systemConstraintModel)
        {
            // Validation failures and all other exceptions are caught separately below so that
            // validation details can be logged.
            try
            {
                // Builds the entity field by field from the model rather than attaching the model
                // itself.
                SystemConstraint systemConstraint = new SystemConstraint();
                // The returned ID is whatever this property holds after AddNew; if AddNew leaves
                // it unchanged, that is the caller's value.
                systemConstraint.SystemConstraintID = systemConstraintModel.SystemConstraintID;
                systemConstraint.SystemConstraintName = systemConstraintModel.SystemConstraintName;
                systemConstraint.SystemConstraintType = systemConstraintModel.SystemConstraintType;
                systemConstraint.KeyValue = systemConstraintModel.KeyValue;
                systemConstraint.KeyField = systemConstraintModel.KeyField;
                systemConstraint.IsActive = systemConstraintModel.IsActive;
                systemConstraint.Description = systemConstraintModel.Description;
                // CreatedAt comes from the local server clock, so any CreatedAt on the model is
                // ignored. UpdatedAt and UpdatedUser are not set here.
                systemConstraint.CreatedAt = DateTime.Now;
                systemConstraint.CreatedUser = systemConstraintModel.CreatedUser;
                // default(int?) is null, so both branches store the model's value; a null
                // ReportViewerID stays null.
                if (systemConstraintModel.ReportViewerID == null)
                {
                    systemConstraint.ReportViewerID = default(int?);
                }
                else
                {
                    systemConstraint.ReportViewerID = systemConstraintModel.ReportViewerID;
                }
                // Each nullable Enable flag from here on becomes false when unset. For example, a
                // null EnableExportButton is stored as false and true is stored as true.
                if (systemConstraintModel.EnableExportButton == null)
                {
                    systemConstraint.EnableExportButton = false;
                }
                else
                {
                    systemConstraint.EnableExportButton = systemConstraintModel.EnableExportButton;
                }
                // Same rule: a null print-button flag is stored as false.
                if (systemConstraintModel.EnablePrintButton == null)
                {
                    systemConstraint.EnablePrintButton = false;
                }
                else
                {
                    systemConstraint.EnablePrintButton = systemConstraintModel.EnablePrintButton;
                }
                // Same rule: a null search-field flag is stored as false.
                if (systemConstraintModel.EnableSearchField == null)
                {
                    systemConstraint.EnableSearchField = false;
                }
                else
                {
                    systemConstraint.EnableSearchField = systemConstraintModel.EnableSearchField;
                }
                // Same rule: a null paging flag is stored as false.
                if (systemConstraintModel.EnablePaging == null)
                {
                    systemConstraint.EnablePaging = false;
                }
                else
                {
                    systemConstraint.EnablePaging = systemConstraintModel.EnablePaging;
                }
                // Same rule: a null refresh-button flag is stored as false.
                if (systemConstraintModel.EnableRefreshButton == null)
                {
                    systemConstraint.EnableRefreshButton = false;
                }
                else
                {
                    systemConstraint.EnableRefreshButton = systemConstraintModel.EnableRefreshButton;
                }
                // Same rule: a null toolbar flag is stored as false.
                if (systemConstraintModel.EnableToolbar == null)
                {
                    systemConstraint.EnableToolbar = false;
                }
                else
                {
                    systemConstraint.EnableToolbar = systemConstraintModel.EnableToolbar;
                }
                // Same rule: a null collapse-toolbar flag is stored as false.
                if (systemConstraintModel.EnableCollapseToolbar == null)
                {
                    systemConstraint.EnableCollapseToolbar = false;
                }
                else
                {
                    systemConstraint.EnableCollapseToolbar = systemConstraintModel.EnableCollapseToolbar;
                }
                // Only null falls back to "Left"; an empty string is not null and is stored as
                // given.
                if (systemConstraintModel.ViewReportButtonAlignment == null)
                {
                    systemConstraint.ViewReportButtonAlignment = "Left";
                }
                else
                {
                    systemConstraint.ViewReportButtonAlignment = systemConstraintModel.ViewReportButtonAlignment;
                }
                // The remaining fields are copied as they are, with no defaults, so nulls on the
                // model reach the entity unchanged.
                systemConstraint.IsBackButton = systemConstraintModel.IsBackButton;
                systemConstraint.IsChangeModule = systemConstraintModel.IsChangeModule;
                systemConstraint.LeftMenuItem = systemConstraintModel.LeftMenuItem;
                systemConstraint.IsCloseTabBrowser = systemConstraintModel.IsCloseTabBrowser;
                systemConstraint.SecurityKeyID = systemConstraintModel.SecurityKeyID;
                systemConstraint.IsPageReload = systemConstraintModel.IsPageReload;
                systemConstraint.DocumentTypeID = systemConstraintModel.DocumentTypeID;
                systemConstraint.MaximumFileSize = systemConstraintModel.MaximumFileSize;
                systemConstraint.MaximumEmailSize = systemConstraintModel.MaximumEmailSize;
                systemConstraint.TimeZoneID = systemConstraintModel.TimeZoneID;
                systemConstraint.EndpointURL = systemConstraintModel.EndpointURL;
                systemConstraint.UserName = systemConstraintModel.UserName;
                systemConstraint.Password = systemConstraintModel.Password;
                systemConstraint.Domain = systemConstraintModel.Domain;
                systemConstraint.DomainGUID = systemConstraintModel.DomainGUID;
                systemConstraint.ExternalProgramID = systemConstraintModel.ExternalProgramID;
                // Persistence is done by the base repository's AddNew, and a validation failure
                // raised there is caught by the first handler below.
                AddNew(systemConstraint);
                return systemConstraint.SystemConstraintID;

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // C# requires this more specific catch to come before the general Exception catch.
                string errorMessages = string.Empty;
                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    // Each failing entry reassigns the text rather than appending to it, so the
                    // logged message holds the header and property errors of the last entry in the
                    // collection.
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // Each property error adds a line of the form - Property: "Name", Error:
                        // "text" under the entry header.
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                         validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                // Logs the built validation text as the description in place of a fixed phrase,
                // alongside the stack trace and exception message.
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "SystemConstraintRepository/AddNewSystemConstraint", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                // Rethrows the validation exception after logging so the caller can react to it.
                throw ex;

            }
            catch (Exception ex)
            {
                // Any non-validation failure, for example one raised by AddNew for another reason,
                // is logged with a fixed description.
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "SystemConstraintRepository/AddNewSystemConstraint", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New System Constraint.");
                // Rethrows after logging, so the insert failure still reaches the caller.
                throw ex;
            }
        }

    }
}
