/*
 * Updates and deletes stored system constraint rows through the Entity Framework context and the
 * base repository. UpdateSystemConstraint loads the existing entity by its ID from dataContext,
 * copies the incoming model's values onto it, fills in defaults for null optional display
 * settings, stamps the update time and passes the entity to base.Update. DeleteSystemConstraint
 * looks the row up with GetBy and calls base.Delete only when one is found. Both methods record
 * failures through ErrorLogHandling. Entity validation failures during an update become a false
 * return, while any other exception is logged and then rethrown to the caller.
 */
using System;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using CalvoVio.ErrorHanddling;
using System.Data.Entity.Validation;
namespace CalvoVio.Model.Repository
{
    public partial class SystemConstraintRepository : BaseRepository<DAL.Entity.SystemConstraint, DAL.CalvoVioDBContext>, ISystemConstraintRepository
    {
        /// <summary>
        /// Returns true once base.Update completes without error. Returns false only when Entity
        /// Framework raises a DbEntityValidationException, and any other exception is logged and
        /// rethrown. The model's SystemConstraintID selects which stored row is changed.
        /// </summary>
        public bool UpdateSystemConstraint(SystemConstraintModel systemConstraintModel)
        {
            try
            {
                // Loads the entity through dataContext so the assignments below modify that
                // tracked instance rather than a new object.
                var systemconstraint = dataContext.SystemConstraints.Where(sysobj => sysobj.SystemConstraintID == systemConstraintModel.SystemConstraintID).FirstOrDefault();

                systemconstraint.SystemConstraintID = systemConstraintModel.SystemConstraintID;
                systemconstraint.SystemConstraintName = systemConstraintModel.SystemConstraintName;
                systemconstraint.SystemConstraintType = systemConstraintModel.SystemConstraintType;
                systemconstraint.KeyValue = systemConstraintModel.KeyValue;
                systemconstraint.KeyField = systemConstraintModel.KeyField;
                systemconstraint.IsActive = systemConstraintModel.IsActive;
                systemconstraint.Description = systemConstraintModel.Description;
                // CreatedAt and CreatedUser are taken from the model rather than kept from the
                // stored row, so callers must send the original creation values back or those
                // values are replaced.
                systemconstraint.CreatedAt = systemConstraintModel.CreatedAt;
                systemconstraint.CreatedUser = systemConstraintModel.CreatedUser;
                // The update time comes from the server's local clock, not from the model, so any
                // UpdatedAt the caller sends is ignored.
                systemconstraint.UpdatedAt = DateTime.Now;
                systemconstraint.UpdatedUser = systemConstraintModel.UpdatedUser;
                if (systemConstraintModel.ReportViewerID == null)
                {
                    systemconstraint.ReportViewerID = null;
                }
                else
                {
                    systemconstraint.ReportViewerID = systemConstraintModel.ReportViewerID;
                }
                // Each nullable flag from here through EnableCollapseToolbar is stored as false
                // when the model leaves it null, and is copied as given otherwise. For example,
                // EnablePrintButton = null stores false, and EnablePrintButton = true stores true.
                if (systemConstraintModel.EnableExportButton == null)
                {
                    systemconstraint.EnableExportButton = false;
                }
                else
                {
                    systemconstraint.EnableExportButton = systemConstraintModel.EnableExportButton;
                }
                if (systemConstraintModel.EnablePrintButton == null)
                {
                    systemconstraint.EnablePrintButton = false;
                }
                else
                {
                    systemconstraint.EnablePrintButton = systemConstraintModel.EnablePrintButton;
                }
                if (systemConstraintModel.EnableSearchField == null)
                {
                    systemconstraint.EnableSearchField = false;
                }
                else
                {
                    systemconstraint.EnableSearchField = systemConstraintModel.EnableSearchField;
                }
                if (systemConstraintModel.EnablePaging == null)
                {
                    systemconstraint.EnablePaging = false;
                }
                else
                {
                    systemconstraint.EnablePaging = systemConstraintModel.EnablePaging;
                }
                if (systemConstraintModel.EnableRefreshButton == null)
                {
                    systemconstraint.EnableRefreshButton = false;
                }
                else
                {
                    systemconstraint.EnableRefreshButton = systemConstraintModel.EnableRefreshButton;
                }
                if (systemConstraintModel.EnableToolbar == null)
                {
                    systemconstraint.EnableToolbar = false;
                }
                else
                {
                    systemconstraint.EnableToolbar = systemConstraintModel.EnableToolbar;
                }
                if (systemConstraintModel.EnableCollapseToolbar == null)
                {
                    systemconstraint.EnableCollapseToolbar = false;
                }
                else
                {
                    systemconstraint.EnableCollapseToolbar = systemConstraintModel.EnableCollapseToolbar;
                }
                // A missing alignment is stored as the string "Left", so the stored value is never
                // null after an update.
                if (systemConstraintModel.ViewReportButtonAlignment == null)
                {
                    systemconstraint.ViewReportButtonAlignment = "Left";
                }
                else
                {
                    systemconstraint.ViewReportButtonAlignment = systemConstraintModel.ViewReportButtonAlignment;
                }
                // From here on, values are copied straight from the model with no defaults, so any
                // nulls in the model are written as they are.
                systemconstraint.IsBackButton = systemConstraintModel.IsBackButton;
                systemconstraint.IsChangeModule = systemConstraintModel.IsChangeModule;
                systemconstraint.LeftMenuItem = systemConstraintModel.LeftMenuItem;
                systemconstraint.IsCloseTabBrowser = systemConstraintModel.IsCloseTabBrowser;
                systemconstraint.SecurityKeyID = systemConstraintModel.SecurityKeyID;
                systemconstraint.IsPageReload = systemConstraintModel.IsPageReload;
                systemconstraint.DocumentTypeID = systemConstraintModel.DocumentTypeID;
                systemconstraint.MaximumFileSize = systemConstraintModel.MaximumFileSize;
                systemconstraint.MaximumEmailSize = systemConstraintModel.MaximumEmailSize;
                systemconstraint.TimeZoneID = systemConstraintModel.TimeZoneID;
                systemconstraint.EndpointURL = systemConstraintModel.EndpointURL;
                systemconstraint.UserName = systemConstraintModel.UserName;
                systemconstraint.Password = systemConstraintModel.Password;
                systemconstraint.Domain = systemConstraintModel.Domain;
                systemconstraint.DomainGUID = systemConstraintModel.DomainGUID;
                systemconstraint.ExternalProgramID = systemConstraintModel.ExternalProgramID;
                // The modified entity is handed to the base repository. A validation error raised
                // while saving is caught by the first catch below instead of reaching the caller.
                base.Update(systemconstraint);
                return true;
            }

            catch (DbEntityValidationException ex)
            {
                // The message starts with a header line naming the entity type and its state. Each
                // property error is then added on its own line as "- Property: ..., Error: ...".
                string ErrormessageEncrypt = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    ErrormessageEncrypt = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        ErrormessageEncrypt += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                // The composed validation detail is logged as the extra message, and the failure
                // is reported to the caller only as a false return.
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError(string.Empty, "System", "SystemConstraintRepository/UpdateSystemConstraint", ex.StackTrace.ToString(), ex.Message.ToString(), ErrormessageEncrypt);
                return false;
            }
            catch (Exception ex)
            {
                // Any other failure is logged with a fixed description and then rethrown, so
                // callers see the exception instead of a false result.
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError(string.Empty, "System", "SystemConstraintRepository/UpdateSystemConstraint", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update System Constraint.");
                throw ex;
            }
        }
        /// <summary>
        /// Returns true after base.Delete when a row with the given ID exists. Returns false when
        /// no row matches, and it does not throw in that case.
        /// </summary>
        public bool DeleteSystemConstraint(int systemConstraintId)
        {
            try
            {
                // The lookup uses the base repository's GetBy with an ID predicate. The null check
                // below handles the case where no row matches.
                DAL.Entity.SystemConstraint systemConstraintEntity = GetBy(wf => wf.SystemConstraintID == systemConstraintId);
                if (systemConstraintEntity != null)
                {
                    base.Delete(systemConstraintEntity);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // Failures during lookup or deletion are logged under this method's name and
                // rethrown to the caller.
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError(string.Empty, "System", "SystemConstraintRepository/DeleteSystemConstraint", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete System Constraint");
                throw ex;
            }
        }
    }
}
