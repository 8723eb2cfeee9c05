/*
 * Reads and writes portal layout configuration rows through the inherited dataContext and the base
 * AddNew and Update methods, converting between the entity and PortalLayoutConfigurationModel.
 * Reading projects every row into a model inside the query and orders the list by ID. Adding and
 * updating both build a new entity from the model, create the FolderUNCPath directory on disk if
 * it is missing, and then pass the entity to the base class. Entity Framework validation failures
 * are flattened into one message and saved through ErrorLogHandling; the add path then rethrows,
 * while the update path returns false.
 */
namespace CalvoVio.Model.Repository
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CalvoVio.DAL.Entity;
    using System.Data.Entity;
    using CalvoVio.DAL;
    using CalvoVio.Helper;
    using CalvoVio.Model.DTO;
    using CalvoVio.Model.Repository.Interface;
    using CalvoVio.ErrorHanddling;
    using System.IO;

    public class PortalLayoutConfigurationRepository : BaseRepository<PortalLayoutConfiguration, CalvoVioDBContext>, IPortalLayoutConfigurationRepository
    {

        /// <summary>
        /// Get All PortalLayoutConfiguration
        /// </summary>
        public IList<PortalLayoutConfigurationModel> GetAllPortalLayoutConfiguration()
        {
            try
            {
                var table = dataContext.PortalLayoutConfigurations;
                // The projection runs inside the Entity Framework query, so only the mapped
                // columns are read; an empty table gives an empty list, not null.
                var models = table.Select(portallayout => new PortalLayoutConfigurationModel
                    {
                        PortalLayoutConfigurationsID = portallayout.PortalLayoutConfigurationsID,
                        HeaderText = portallayout.HeaderText,
                        Background = portallayout.Background,
                        PortalWelComeText = portallayout.PortalWelComeText,
                        ReschedulingText = portallayout.ReschedulingText,
                        LogoPath = portallayout.LogoPath,
                        CreatedAt = portallayout.CreatedAt,
                        UpdatedAt = portallayout.UpdatedAt,
                        CreatedUser = portallayout.CreatedUser,
                        UpdatedUser = portallayout.UpdatedUser,
                        FolderUNCPath = portallayout.FolderUNCPath,
                        CustomPageID = portallayout.CustomPageID,
                        DocumentIsActive = portallayout.DocumentIsActive,
                        DocumentValidTill = portallayout.DocumentValidTill
                    }).OrderBy(p => p.PortalLayoutConfigurationsID).ToList();
                return models;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "PortalLayoutConfigurationRepository/GetAllPortalLayoutConfiguration", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All PortalLayoutConfiguration");
                // The error is logged first and then passed on to the caller, so a failed read
                // never returns a partial list.
                throw ex;
            }
        }

        public int AddNewPortalLayoutConfiguration(PortalLayoutConfigurationModel potallayoutconfigurationModel)
        {
            try
            {
                var portal = new PortalLayoutConfiguration();
                // The ID is copied as supplied by the model, and UpdatedAt and UpdatedUser are
                // left unset on a new row.
                portal.PortalLayoutConfigurationsID = potallayoutconfigurationModel.PortalLayoutConfigurationsID;
                portal.HeaderText = potallayoutconfigurationModel.HeaderText;
                portal.Background = potallayoutconfigurationModel.Background;
                portal.PortalWelComeText = potallayoutconfigurationModel.PortalWelComeText;
                portal.ReschedulingText = potallayoutconfigurationModel.ReschedulingText;
                portal.LogoPath = potallayoutconfigurationModel.LogoPath;
                // Local server time is used, not the model's value, so a caller cannot back-date a
                // new row.
                portal.CreatedAt = DateTime.Now;
                portal.CreatedUser = potallayoutconfigurationModel.CreatedUser;
                portal.CustomPageID = potallayoutconfigurationModel.CustomPageID;
                portal.DocumentIsActive = potallayoutconfigurationModel.DocumentIsActive;
                portal.DocumentValidTill = potallayoutconfigurationModel.DocumentValidTill;
                // The folder is created before the row is handed to AddNew, so if the save fails
                // the directory stays on disk. A blank or whitespace path skips the check but is
                // still stored as given.
                if (!string.IsNullOrWhiteSpace(potallayoutconfigurationModel.FolderUNCPath))
                {
                    if (!Directory.Exists(potallayoutconfigurationModel.FolderUNCPath))
                    {
                        // CreateDirectory also creates any missing parent folders; an I/O or
                        // permission failure here lands in the generic catch and no row is added.
                        Directory.CreateDirectory(potallayoutconfigurationModel.FolderUNCPath);
                    }
                }
                portal.FolderUNCPath = potallayoutconfigurationModel.FolderUNCPath;
                portal.FolderUNCPath = potallayoutconfigurationModel.FolderUNCPath;

                AddNew(portal);
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // Each entry reassigns the message rather than appending to it, so with two
                    // failing entries only the second entry's header and property errors reach the
                    // log.
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                      validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // Each property error goes on its own line, for example - Property:
                        // "HeaderText", Error: "…".
                        fullErrorMessage += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                             validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                //Save Error
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "PortalLayoutConfigurationRepository/AddNewPortalLayoutConfiguration", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                // A bare throw keeps the original stack trace of the validation exception for the
                // caller.
                throw;
            }
            catch (Exception ex)
            {
                // Non-validation errors, including directory failures, pass up without being
                // logged here.
                throw ex;
            }
            // A validation failure is logged and rethrown, and the method returns 0 in
            // every case that does not throw, not the new row's ID.
            return 0;
        }

        public bool UpdatePortalLayoutConfiguration(PortalLayoutConfigurationModel potallayoutconfigurationModel)
        {
            try
            {                
                // A fresh, untracked entity is built rather than loading the stored row, so every
                // column is overwritten from the model; a field left null in the model becomes
                // null in the database.
                var portal = new PortalLayoutConfiguration();
                portal.PortalLayoutConfigurationsID = potallayoutconfigurationModel.PortalLayoutConfigurationsID;
                portal.HeaderText = potallayoutconfigurationModel.HeaderText;
                portal.Background = potallayoutconfigurationModel.Background;
                portal.PortalWelComeText = potallayoutconfigurationModel.PortalWelComeText;
                portal.ReschedulingText = potallayoutconfigurationModel.ReschedulingText;
                portal.LogoPath = potallayoutconfigurationModel.LogoPath;
                // CreatedAt keeps the stored value; UpdatedAt is set to the current time.
                portal.CreatedAt = dataContext.PortalLayoutConfigurations.AsNoTracking().Where(p => p.PortalLayoutConfigurationsID == portal.PortalLayoutConfigurationsID).Select(p => p.CreatedAt).FirstOrDefault();
                // CreatedUser comes from the model, not from the stored row, so the caller must
                // send the original creator back.
                portal.CreatedUser = potallayoutconfigurationModel.CreatedUser;
                portal.UpdatedAt = DateTime.Now;
                portal.UpdatedUser = potallayoutconfigurationModel.UpdatedUser;
                portal.CustomPageID = potallayoutconfigurationModel.CustomPageID;
                portal.DocumentIsActive = potallayoutconfigurationModel.DocumentIsActive;
                portal.DocumentValidTill =  potallayoutconfigurationModel.DocumentValidTill;
                // As in the add path, the directory is created before the update is attempted and
                // is not removed if the update fails.
                if (!string.IsNullOrWhiteSpace(potallayoutconfigurationModel.FolderUNCPath))
                {
                    if (!Directory.Exists(potallayoutconfigurationModel.FolderUNCPath))
                    {
                        Directory.CreateDirectory(potallayoutconfigurationModel.FolderUNCPath);
                    }
                }
                portal.FolderUNCPath = potallayoutconfigurationModel.FolderUNCPath;
              
                Update(portal);
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                      validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                             validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                //Save Error
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "PortalLayoutConfigurationRepository/UpdatePortalLayoutConfiguration", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                // Unlike the add path, a validation failure is only logged and reported as false,
                // so callers must check the result.
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception, including one from the CreatedAt lookup or the directory
                // calls, goes up to the caller unlogged.
                throw ex;
            }
            // A validation failure is logged in the catch above and not rethrown; that path
            // returns false, and this line is reached only when the row was saved.
            return true;
        }
    }
}
