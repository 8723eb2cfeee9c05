/*
 * Stores, reads and soft-deletes dashboard component wizard rows through Entity Framework, and
 * prepares them for display and export. Reads project entity rows into
 * DashboardComponentWizardModel objects and mostly sort them by WizardTitle. Writes copy model
 * fields onto entities, turn zero IDs into null and stamp the time. Deletion only sets flags and
 * never removes a row. The render method feeds the active list and the configuration's parameters
 * into DashboardConfigurationRepository to build executable queries. The export method runs a
 * wizard's stored query directly against the DefaultConnection database. Most failures are logged
 * through ErrorLogHandling and rethrown, while entity validation failures are logged and reported
 * as 0 or false.
 */
#region Using namespace

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Validation;
using System.Linq;
using System.Text;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using Newtonsoft.Json;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;

#endregion Using namespace

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Relies on BaseRepository for the shared dataContext and the AddNew, Update, GetBy and
    /// GetifAny helpers, so queries here and helper calls act on the same context.
    /// </summary>
    public class DashboardComponentWizardRepository : BaseRepository<DashboardComponentWizard, DAL.CalvoVioDBContext>, IDashboardComponentWizardRepository
    {
        #region Variable Declaration

        /// <summary>
        /// Created with each repository instance; only the render method uses it, to load the
        /// parameters assigned to a dashboard configuration.
        /// </summary>
        DashboardConfigurationParameterRepository dashboardConfigurationParameterRepository = new DashboardConfigurationParameterRepository();

        #endregion Variable Declaration

        #region Selection

        /// <summary>
        /// To get entity from database by id
        /// </summary>
        /// <param name="dashboardcomponentwizardId"></param>
        /// <returns></returns>
        public DashboardComponentWizardModel GetDashboardComponentWizardByDashboardComponentWizardID(int dashboardcomponentwizardId)
        {
            // Any failure is logged with this method's path, then rethrown so the caller still
            // sees it.
            try
            {
                // Has no IsDeleted filter, so a soft-deleted row is still returned by ID;
                // FirstOrDefault yields null when no row matches.
                var _dashboardcomponentwizardlist = (from dashboardcomponentwizard in dataContext.DashboardComponentWizards
                                                     where dashboardcomponentwizard.DashboardComponentWizardID == dashboardcomponentwizardId
                                                     select new DashboardComponentWizardModel
                                                     {
                                                         // The projection runs in the database query, so only
                                                         // these columns are read; WizardTypeName and the
                                                         // size and query fields filled elsewhere stay unset
                                                         // here.
                                                         DashboardComponentWizardID = dashboardcomponentwizard.DashboardComponentWizardID,
                                                         DashboardConfigurationID = dashboardcomponentwizard.DashboardConfigurationID,
                                                         WizardTypeID = dashboardcomponentwizard.WizardTypeID,
                                                         IsActive = dashboardcomponentwizard.IsActive,
                                                         WizardTitle = dashboardcomponentwizard.WizardTitle,
                                                         WizardQuery = dashboardcomponentwizard.WizardQuery,
                                                         WizardSize = dashboardcomponentwizard.WizardSize,
                                                         IsDeleted = dashboardcomponentwizard.IsDeleted,
                                                         CreatedUser = dashboardcomponentwizard.CreatedUser,
                                                         UpdatedUser = dashboardcomponentwizard.UpdatedUser,
                                                         CreatedAt = dashboardcomponentwizard.CreatedAt,
                                                         UpdatedAt = dashboardcomponentwizard.UpdatedAt,
                                                         CustomPageID = dashboardcomponentwizard.CustomPageID,
                                                         DashBoardComponentTypeID = dashboardcomponentwizard.DashBoardComponentTypeID,
                                                         ColorScheme = dashboardcomponentwizard.ColorScheme
                                                     }).FirstOrDefault();
                // Null when the ID is unknown, so callers must check before use.
                return _dashboardcomponentwizardlist;
            }
            catch (Exception ex)
            {
                /// Error Handling
                var objErr = new ErrorLogHandling();
                objErr.SaveError(String.Empty, "System", "DashboardComponentWizardRepository/GetDashboardComponentWizardByDashboardComponentWizardID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetDashboardComponentWizardByDashboardComponentWizardID");
                throw ex;
            }
        }

        /// <summary>
        /// To get all entity list from database
        /// </summary>
        /// <returns></returns>
        public IList<DashboardComponentWizardModel> GetAllDashboardComponentWizard()
        {
            // Same log-then-rethrow pattern as the single-row lookup.
            try
            {
                // Only rows not flagged as deleted are included, whatever their IsActive value;
                // the query stays deferred until the ordered ToList below.
                var _dashboardcomponentwizardlist = from dashboardcomponentwizard in dataContext.DashboardComponentWizards
                                                    where dashboardcomponentwizard.IsDeleted == false
                                                                                  select new DashboardComponentWizardModel
                                                                                  {
                                                                                      DashboardComponentWizardID = dashboardcomponentwizard.DashboardComponentWizardID,
                                                                                      DashboardConfigurationID = dashboardcomponentwizard.DashboardConfigurationID,
                                                                                      WizardTypeID = dashboardcomponentwizard.WizardTypeID,
                                                                                      IsActive = dashboardcomponentwizard.IsActive,
                                                                                      WizardTitle = dashboardcomponentwizard.WizardTitle,
                                                                                      WizardQuery = dashboardcomponentwizard.WizardQuery,
                                                                                      WizardSize = dashboardcomponentwizard.WizardSize,
                                                                                      IsDeleted = dashboardcomponentwizard.IsDeleted,
                                                                                      CreatedUser = dashboardcomponentwizard.CreatedUser,
                                                                                      UpdatedUser = dashboardcomponentwizard.UpdatedUser,
                                                                                      CreatedAt = dashboardcomponentwizard.CreatedAt,
                                                                                      UpdatedAt = dashboardcomponentwizard.UpdatedAt,
                                                                                      CustomPageID = dashboardcomponentwizard.CustomPageID,
                                                                                      DashBoardComponentTypeID = dashboardcomponentwizard.DashBoardComponentTypeID,
                                                                                      ColorScheme = dashboardcomponentwizard.ColorScheme
                                                                                  };

                // Sorting and materialising happen together, so the ORDER BY runs in the database
                // and the caller gets a fully loaded list.
                return _dashboardcomponentwizardlist.OrderBy(d => d.WizardTitle).ToList();
            }
            catch (Exception ex)
            {
                /// Error Handling
                var objErr = new ErrorLogHandling();
                objErr.SaveError(String.Empty, "System", "DashboardComponentWizardRepository/GetAllDashboardComponentWizard", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllDashboardComponentWizard");
                throw ex;
            }
        }

        #endregion Selection

        #region Insert

        /// <summary>
        ///  To add entity details inside your database
        /// </summary>
        /// <param name="dashboardcomponentwizardModel"></param>
        /// <returns></returns>
        public int AddDashboardComponentWizard(DashboardComponentWizardModel dashboardcomponentwizardModel)
        {
            // Validation failures are logged and reported as 0, while any other exception is
            // rethrown without a log entry from this method.
            try
            {
                // A zero type ID is stored as null rather than 0, so the row holds no type
                // reference. For example, WizardTypeID 0 becomes null, while 3 is kept.
                if (dashboardcomponentwizardModel.WizardTypeID == 0 && dashboardcomponentwizardModel.WizardTypeID != null)
                {
                    dashboardcomponentwizardModel.WizardTypeID = null;
                }
              
                // The same zero-to-null rule applies to the custom page reference.
                if (dashboardcomponentwizardModel.CustomPageID == 0 && dashboardcomponentwizardModel.CustomPageID != null)
                {
                    dashboardcomponentwizardModel.CustomPageID = null;
                }
                // A fresh entity is filled field by field from the model; UpdatedAt is left unset
                // on insert.
                var _dashboardcomponentwizard = new DAL.Entity.DashboardComponentWizard();
                _dashboardcomponentwizard.DashboardComponentWizardID = dashboardcomponentwizardModel.DashboardComponentWizardID;
                _dashboardcomponentwizard.DashboardConfigurationID = dashboardcomponentwizardModel.DashboardConfigurationID;
                _dashboardcomponentwizard.WizardTypeID = dashboardcomponentwizardModel.WizardTypeID;
                _dashboardcomponentwizard.WizardTitle = dashboardcomponentwizardModel.WizardTitle;
                _dashboardcomponentwizard.WizardQuery = dashboardcomponentwizardModel.WizardQuery;
                _dashboardcomponentwizard.WizardSize = dashboardcomponentwizardModel.WizardSize;
                _dashboardcomponentwizard.IsActive = dashboardcomponentwizardModel.IsActive;
                _dashboardcomponentwizard.CreatedUser = dashboardcomponentwizardModel.CreatedUser;
                _dashboardcomponentwizard.UpdatedUser = dashboardcomponentwizardModel.UpdatedUser;
                _dashboardcomponentwizard.CustomPageID = dashboardcomponentwizardModel.CustomPageID;
                _dashboardcomponentwizard.DashBoardComponentTypeID = dashboardcomponentwizardModel.DashBoardComponentTypeID;
                _dashboardcomponentwizard.ColorScheme = dashboardcomponentwizardModel.ColorScheme;
                // Creation time comes from the server's local clock, not from the model, so a
                // caller-supplied CreatedAt is ignored.
                _dashboardcomponentwizard.CreatedAt = DateTime.Now;
                // New rows always start as not deleted, whatever the model says.
                _dashboardcomponentwizard.IsDeleted = false;
                // AddNew only registers the entity; nothing reaches the database until the
                // SaveChanges on the next line.
                AddNew(_dashboardcomponentwizard);
                dataContext.SaveChanges();
                // Read after SaveChanges so any key the database generated is returned to the
                // caller.
                return _dashboardcomponentwizard.DashboardComponentWizardID;
            }
            catch (DbEntityValidationException dbEx)
            {
                // Collects a readable description of each failed entity and property to store with
                // the log entry.
                string errorMessages = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // The header names the entity type and its tracking state, for example Added
                    // for an insert.
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // One line per property error is appended, giving the property name and
                        // the validator's message.
                        errorMessages += System.Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                 validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError(String.Empty, "System", "DashboardComponentWizardRepository/AddDashboardComponentWizard",
                   dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                // Zero signals an insert rejected by validation, so callers must check for 0
                // rather than rely on an exception.
                return 0;//Return insert failed
            }
            catch (Exception ex)
            {
                // Non-validation errors, such as database or null reference failures, go straight
                // to the caller.
                throw ex;//Return exception to handle by calling process
            }
        }

        #endregion Insert

        #region Update

        /// <summary>
        /// To update entity by id
        /// </summary>
        /// <param name="dashboardcomponentwizardModel"></param>
        /// <returns></returns>
        public bool UpdateDashboardComponentWizard(DashboardComponentWizardModel dashboardcomponentwizardModel)
        {
            // Loads the tracked entity, overwrites its editable fields from the model and saves; a
            // validation failure returns false, other failures are rethrown.
            try
            {   //Return record from database to update
                // The row is fetched by the model's ID and tracked by dataContext, so the changes
                // below are picked up by SaveChanges.
                var _dashboardcomponentwizard = (from aobj in dataContext.DashboardComponentWizards
                                                 where aobj.DashboardComponentWizardID == dashboardcomponentwizardModel.DashboardComponentWizardID
                                                 select aobj).FirstOrDefault();

                // Same zero-to-null rule as the insert path, applied before the values are copied.
                if (dashboardcomponentwizardModel.WizardTypeID == 0 && dashboardcomponentwizardModel.WizardTypeID != null)
                {
                    dashboardcomponentwizardModel.WizardTypeID = null;
                }
                if (dashboardcomponentwizardModel.CustomPageID == 0 && dashboardcomponentwizardModel.CustomPageID != null)
                {
                    dashboardcomponentwizardModel.CustomPageID = null;
                }
                // CreatedUser and CreatedAt are not copied, so the original creation stamp
                // survives an update.
                _dashboardcomponentwizard.DashboardComponentWizardID = dashboardcomponentwizardModel.DashboardComponentWizardID;
                _dashboardcomponentwizard.DashboardConfigurationID = dashboardcomponentwizardModel.DashboardConfigurationID;
                _dashboardcomponentwizard.WizardTypeID = dashboardcomponentwizardModel.WizardTypeID;
                _dashboardcomponentwizard.WizardTitle = dashboardcomponentwizardModel.WizardTitle;
                _dashboardcomponentwizard.WizardQuery = dashboardcomponentwizardModel.WizardQuery;
                _dashboardcomponentwizard.WizardSize = dashboardcomponentwizardModel.WizardSize;
                _dashboardcomponentwizard.IsActive = dashboardcomponentwizardModel.IsActive;
                _dashboardcomponentwizard.CustomPageID = dashboardcomponentwizardModel.CustomPageID;
                _dashboardcomponentwizard.ColorScheme = dashboardcomponentwizardModel.ColorScheme;
                _dashboardcomponentwizard.DashBoardComponentTypeID = dashboardcomponentwizardModel.DashBoardComponentTypeID;
                _dashboardcomponentwizard.UpdatedUser = dashboardcomponentwizardModel.UpdatedUser;
                // Saving through this method always clears the deleted flag, so updating a
                // soft-deleted row brings it back into the lists.
                _dashboardcomponentwizard.IsDeleted = false;
                _dashboardcomponentwizard.UpdatedUser = dashboardcomponentwizardModel.UpdatedUser;
                // The update time comes from the server clock, like CreatedAt on insert.
                _dashboardcomponentwizard.UpdatedAt = DateTime.Now;
                Update(_dashboardcomponentwizard);
                // The base Update helper is followed by an explicit SaveChanges, so the change is
                // written before true is returned.
                dataContext.SaveChanges();

                // True means SaveChanges completed without raising an exception.
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                // Builds the same validation report as the insert path before logging it.
                string errorMessages = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += System.Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                 validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError(String.Empty, "System", "DashboardComponentWizardRepository/UpdateDashboardComponentWizard",
                dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                // False tells the caller the update was rejected by entity validation.
                return false;// Update failed
            }
            catch (Exception ex)
            {
                // Other failures, including an unknown ID that leaves the fetched row null, reach
                // the caller unlogged from here.
                throw ex;// return exception
            }
        }

        #endregion Update

        #region Delete

        /// <summary>
        ///  To delete entity by id
        /// </summary>
        /// <param name="dashboardcomponentwizardId"></param>
        /// <returns></returns>
        public bool DeleteDashboardComponentWizard(int dashboardcomponentwizardId)
        {
            // Soft delete: the row is flagged, not removed, so read methods that filter on
            // IsDeleted stop returning it.
            try
            {
                // Uses the base GetBy lookup; a null result skips the block, and the method then
                // returns true.
                var _dashboardcomponentwizard = GetBy(a => a.DashboardComponentWizardID == dashboardcomponentwizardId);
                if (_dashboardcomponentwizard != null)
                {
                    // A second lookup by the same ID through dataContext; the flags are only
                    // changed when it also finds the row.
                    var _dashboardcomponentwizarddashboard = (from a in dataContext.DashboardComponentWizards where a.DashboardComponentWizardID == _dashboardcomponentwizard.DashboardComponentWizardID select a).FirstOrDefault();

                    if (_dashboardcomponentwizarddashboard != null)
                    {
                        // Marks the row both deleted and inactive, so it drops out of the plain
                        // list and the active-only list.
                        _dashboardcomponentwizard.IsDeleted = true;
                        _dashboardcomponentwizard.IsActive = false;
                        Update(_dashboardcomponentwizard);
                    }
                    else
                    {
                        // False is returned only when the first lookup found the row but the
                        // second did not.
                        return false;
                    }
                }
                // Also reached when no row had the ID at all, so true does not prove that a row
                // was flagged.
                return true;
            }
            catch (Exception ex)
            {
                /// Error Handling
                var objErr = new ErrorLogHandling();
                objErr.SaveError(String.Empty, "System", "DashboardComponentWizardRepository/DeleteDashboardComponentWizard", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteDashboardComponentWizard");
                throw ex;
            }
        }

        #endregion Delete

        #region CommonMethod

        /// <summary>
        /// To Check Duplicate DashboardComponentWizard
        /// </summary>
        /// <param name="dashboardcomponentwizardId"></param>
        /// <param name="dashboardconfigurationId"></param>
        /// <param name="wizardtitle"></param>
        /// <returns></returns>
        public bool IsDashboardComponentWizardNameExists(int dashboardcomponentwizardId, int dashboardconfigurationId, string wizardtitle)
        {
            // Checks whether another wizard in the same dashboard configuration already has this
            // exact title.
            try
            {
                // The ID inequality lets an edited record keep its own title without matching
                // itself. Deleted rows are not filtered out, so a title held only by a
                // soft-deleted wizard still counts as taken.
                return GetifAny(a => a.DashboardComponentWizardID != dashboardcomponentwizardId
                    && a.DashboardConfigurationID == dashboardconfigurationId
                    && a.WizardTitle == wizardtitle);
            }
            catch (Exception ex)
            {
                /// Error Handling
                var objErr = new ErrorLogHandling();
                objErr.SaveError(String.Empty, "System", "DashboardComponentWizardRepository/IsDashboardComponentWizardNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsDashboardComponentWizardNameExists");
                throw ex;
            }
        }

        /// <summary>
        ///  To Update IsDeleted Flag in Database
        /// </summary>
        /// <param name="dashboardcomponentwizardId"></param>
        /// <returns></returns>
        public bool UpdateIsDeletedDashboardComponentWizard(int dashboardcomponentwizardId)
        {
            // Sets only the deleted flag and leaves IsActive as it is, unlike
            // DeleteDashboardComponentWizard.
            try
            {
                // An unknown ID gives null here, and the next line then throws; the error is
                // logged and rethrown.
                var _dashboardcomponentwizard = (from a in dataContext.DashboardComponentWizards where a.DashboardComponentWizardID == dashboardcomponentwizardId select a).FirstOrDefault();
                _dashboardcomponentwizard.IsDeleted = true;
                Update(_dashboardcomponentwizard);
                // True is returned once the base Update helper has been called.
                return true;
            }
            catch (Exception ex)
            {
                /// Error Handling
                var objErr = new ErrorLogHandling();
                objErr.SaveError(String.Empty, "System", "DashboardComponentWizardRepository/UpdateIsDeletedDashboardComponentWizard", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateIsDeletedDashboardComponentWizard");
                throw ex;
            }
        }

        #endregion CommonMethod

        #region Other methods
        /// <summary>
        /// To get entity list of DashboardComponentWizard by DashboardConfigurationID from database
        /// </summary>
        /// <param name="dashboardconfigurationId"></param>
        /// <returns></returns>
        public IList<DashboardComponentWizardModel> GetDashboardComponentWizardListByDashboardConfigurationID(int dashboardconfigurationId)
        {
            // Returns every non-deleted wizard of one configuration, including inactive ones, with
            // the chart type name added.
            try
            {
                // Filters on both configuration and deleted flag inside the database query.
                var _dashboardcomponentwizardlist = (from dashboardcomponentwizard in dataContext.DashboardComponentWizards
                                                     where dashboardcomponentwizard.DashboardConfigurationID == dashboardconfigurationId
                                                     && dashboardcomponentwizard.IsDeleted == false
                                                     select new DashboardComponentWizardModel
                                                     {
                                                         DashboardComponentWizardID = dashboardcomponentwizard.DashboardComponentWizardID,
                                                         DashboardConfigurationID = dashboardcomponentwizard.DashboardConfigurationID,
                                                         WizardTypeID = dashboardcomponentwizard.WizardTypeID,
                                                         WizardTypeName = dataContext.FlexChartTypes.Where(d => d.FlexChartTypeID == dashboardcomponentwizard.WizardTypeID).Select(d => d.FlexChartTypeName).FirstOrDefault(),
                                                         IsActive = dashboardcomponentwizard.IsActive,
                                                         WizardTitle = dashboardcomponentwizard.WizardTitle,
                                                         WizardQuery = dashboardcomponentwizard.WizardQuery,
                                                         WizardSize = dashboardcomponentwizard.WizardSize,
                                                         IsDeleted = dashboardcomponentwizard.IsDeleted,
                                                         CreatedUser = dashboardcomponentwizard.CreatedUser,
                                                         UpdatedUser = dashboardcomponentwizard.UpdatedUser,
                                                         CreatedAt = dashboardcomponentwizard.CreatedAt,
                                                         UpdatedAt = dashboardcomponentwizard.UpdatedAt,
                                                         CustomPageID = dashboardcomponentwizard.CustomPageID,
                                                         ColorScheme = dashboardcomponentwizard.ColorScheme,
                                                         DashBoardComponentTypeID = dashboardcomponentwizard.DashBoardComponentTypeID,
                                                     });
                // Ordered by title, then materialised, so the subquery runs as part of a single
                // database round trip.
                return _dashboardcomponentwizardlist.OrderBy(d => d.WizardTitle).ToList();
            }
            catch (Exception ex)
            {
                /// Error Handling
                var objErr = new ErrorLogHandling();
                objErr.SaveError(String.Empty, "System", "DashboardComponentWizardRepository/GetDashboardComponentWizardListByDashboardConfigurationID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetDashboardComponentWizardListByDashboardConfigurationID");
                throw ex;
            }
        }

        /// <summary>
        /// To get active entity list of DashboardComponentWizard by DashboardConfigurationID from database
        /// </summary>
        /// <param name="dashboardconfigurationId"></param>
        /// <returns></returns>
        public IList<DashboardComponentWizardModel> GetAllActiveDashboardComponentWizardListByDashboardConfigurationID(int dashboardconfigurationId)
        {
            // Like the previous method, but keeps only rows that are active as well as not
            // deleted; the render path depends on this list.
            try
            {
                // Three conditions must all hold: matching configuration, IsActive true and
                // IsDeleted false.
                var _dashboardcomponentwizardlist = (from dashboardcomponentwizard in dataContext.DashboardComponentWizards
                                                     where dashboardcomponentwizard.DashboardConfigurationID == dashboardconfigurationId
                                                     && dashboardcomponentwizard.IsActive == true
                                                     && dashboardcomponentwizard.IsDeleted == false
                                                     select new DashboardComponentWizardModel
                                                     {
                                                         DashboardComponentWizardID = dashboardcomponentwizard.DashboardComponentWizardID,
                                                         DashboardConfigurationID = dashboardcomponentwizard.DashboardConfigurationID,
                                                         WizardTypeID = dashboardcomponentwizard.WizardTypeID,
                                                         WizardTypeName = dataContext.FlexChartTypes.Where(d => d.FlexChartTypeID == dashboardcomponentwizard.WizardTypeID).Select(d => d.FlexChartTypeName).FirstOrDefault(),
                                                         IsActive = dashboardcomponentwizard.IsActive,
                                                         WizardTitle = dashboardcomponentwizard.WizardTitle,
                                                         WizardQuery = dashboardcomponentwizard.WizardQuery,
                                                         WizardSize = dashboardcomponentwizard.WizardSize,
                                                         IsDeleted = dashboardcomponentwizard.IsDeleted,
                                                         CreatedUser = dashboardcomponentwizard.CreatedUser,
                                                         UpdatedUser = dashboardcomponentwizard.UpdatedUser,
                                                         CreatedAt = dashboardcomponentwizard.CreatedAt,
                                                         UpdatedAt = dashboardcomponentwizard.UpdatedAt,
                                                         CustomPageID = dashboardcomponentwizard.CustomPageID,
                                                         ColorScheme = dashboardcomponentwizard.ColorScheme,
                                                         DashBoardComponentTypeID = dashboardcomponentwizard.DashBoardComponentTypeID,
                                                     });
                // Sorted by title so the dashboard receives its components in a stable order.
                return _dashboardcomponentwizardlist.OrderBy(d => d.WizardTitle).ToList();
            }
            catch (Exception ex)
            {
                /// Error Handling
                var objErr = new ErrorLogHandling();
                objErr.SaveError(String.Empty, "System", "DashboardComponentWizardRepository/GetAllActiveDashboardComponentWizardListByDashboardConfigurationID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllActiveDashboardComponentWizardListByDashboardConfigurationID");
                throw ex;
            }
        }


        /// <summary>
        /// To get entity list of DashboardComponentWizard by DashboardConfigurationID from database for render
        /// </summary>
        /// <param name="dashboardConfigurationID"></param>
        /// <returns></returns>
        public IList<DashboardComponentWizardModel> GetAllDashboardComponentWizardByDashboardConfigurationIDRender(int dashboardConfigurationID)
        {
            // Builds the list a dashboard renders. It loads the active wizards, splits each size
            // into two parts and, for chart and table components, rewrites the stored query with
            // the configuration's parameters.
            try
            {
                // The active list is fetched through a new repository instance that uses the
                // interface, not through this instance.
                IDashboardComponentWizardRepository _dashboardcomponentwizardrepository = new DashboardComponentWizardRepository();
                IDashboardConfigurationRepository _dashboardconfigurationrepository = new DashboardConfigurationRepository();
                var _dashboardcomponentwizardlist = _dashboardcomponentwizardrepository.GetAllActiveDashboardComponentWizardListByDashboardConfigurationID(dashboardConfigurationID);
                // The parameters assigned to the configuration are loaded once and reused for
                // every component in the loop below.
                var _dashboardconfigurationlist = dashboardConfigurationParameterRepository.GetParameterAssignToDashboardConfiguration(dashboardConfigurationID).ToList();
                for (int i = 0; i < _dashboardcomponentwizardlist.Count; i++)
                {
                    // WizardSize is expected as two parts joined by a colon. For "6:4", X becomes
                    // "6" and Y becomes "4". A value without a colon makes the index below throw,
                    // and a null WizardSize throws at ToString; either error is logged and
                    // rethrown.
                    string[] getWizardSize = _dashboardcomponentwizardlist[i].WizardSize.ToString().Split(':');
                    _dashboardcomponentwizardlist[i].DashboardComponentWizardXSize = getWizardSize[0];
                    _dashboardcomponentwizardlist[i].DashboardComponentWizardYSize = getWizardSize[1];
                    var tempDashBoardComponentTypeID = _dashboardcomponentwizardlist[i].DashBoardComponentTypeID;
                    // Chart components get their query rebuilt by GetDashboardWizardQuery; a null
                    // component type matches neither branch.
                    if (tempDashBoardComponentTypeID == (int)ZalveviaEnums.DashboardComponentType.Chart && tempDashBoardComponentTypeID != null)
                    {
                        _dashboardcomponentwizardlist[i].strReplaceWizardQuery = _dashboardconfigurationrepository.GetDashboardWizardQuery(_dashboardcomponentwizardlist[i].WizardQuery, _dashboardconfigurationlist);
                    }
                    else if (tempDashBoardComponentTypeID == (int)ZalveviaEnums.DashboardComponentType.Table && tempDashBoardComponentTypeID != null)
                    {
                        // Table components use the table-specific builder. Any other component
                        // type leaves strReplaceWizardQuery unset.
                        _dashboardcomponentwizardlist[i].strReplaceWizardQuery = _dashboardconfigurationrepository.GetDashboardWizardTableQuery(_dashboardcomponentwizardlist[i].WizardQuery, _dashboardconfigurationlist);
                    }
                }

                // The same list objects are returned, now with the size parts and rewritten
                // queries filled in.
                return _dashboardcomponentwizardlist;
            }
            catch (Exception ex)
            {
                /// Error Handling
                var objErr = new ErrorLogHandling();
                objErr.SaveError(String.Empty, "System", "DashboardComponentWizardRepository/GetAllDashboardComponentWizardByDashboardConfigurationIDRender", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllDashboardComponentWizardByDashboardConfigurationIDRender");
                throw ex;
            }
        }

        /// <summary>
        /// Saves a component's size and colour scheme from string inputs, stamping the session user
        /// and time. Unlike the other writers, every failure here is logged and reported as false
        /// instead of thrown.
        /// </summary>
        public bool UpdateDashboardComponentWizardSize(string wizardSize, string componentWizardId, string wizardColorScheme)
        {
            try
            {
                // Convert.ToInt32 turns a null string into 0 and throws FormatException for
                // non-numeric text, and that exception is then logged and reported as false.
                int ComponentWizardId = Convert.ToInt32(componentWizardId);
                // An unknown ID leaves the result null, so the next assignment throws and the
                // method returns false.
                var _dashboardcomponentwizard = dataContext
                    .DashboardComponentWizards
                    .FirstOrDefault(d => d.DashboardComponentWizardID == ComponentWizardId);
                // The size text is stored as given, so it must keep the "X:Y" form that the render
                // method splits.
                _dashboardcomponentwizard.WizardSize = wizardSize;
                // The colour scheme arrives as text and is stored as an integer; non-numeric text
                // fails here.
                _dashboardcomponentwizard.ColorScheme = Convert.ToInt32(wizardColorScheme);
                _dashboardcomponentwizard.UpdatedAt = DateTime.Now;
                // The updating user comes from the session, not from a parameter.
                _dashboardcomponentwizard.UpdatedUser = SessionHelper.UserID;
                // Only the base Update helper is called here; this method has no SaveChanges call
                // of its own.
                Update(_dashboardcomponentwizard);
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                // Same validation report as the insert and update paths.
                string errorMessages = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += System.Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                 validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError(String.Empty, "System", "DashboardComponentWizardRepository/UpdateDashboardComponentWizardSize",
                dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                return false;// Update failed
            }
            catch (Exception ex)
            {
                /// Error Handling
                var objErr = new ErrorLogHandling();
                objErr.SaveError(String.Empty, "System", "DashboardComponentWizardRepository/UpdateDashboardComponentWizardSize", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateDashboardComponentWizardSize");
                // Any non-validation error is also swallowed after logging, so false covers both
                // kinds of failure.
                return false;
            }
        }

        /// <summary>
        /// Runs a component's stored WizardQuery directly against the database and returns the
        /// result as a DataTable without duplicate rows. It returns null when the component has no
        /// query, and rethrows after logging on any failure.
        /// </summary>
        public DataTable GetExportTableByDashboardComponentWizardTableType(int dashboardcomponentwizardId)
        {
            try
            {
                // Reads only the query column; an unknown ID and an empty stored query both lead
                // to the null return below.
                string sql = dataContext.DashboardComponentWizards.Where(dcw => dcw.DashboardComponentWizardID == dashboardcomponentwizardId).Select(dcw => dcw.WizardQuery).FirstOrDefault();

                if (sql != null && sql != "")
                {
                    // Uses a separate ADO.NET connection from the DefaultConnection string instead
                    // of dataContext, so the raw query runs outside Entity Framework.
                    var mZalveviaConnection = ConfigurationManager.ConnectionStrings["DefaultConnection"].ConnectionString;
                    string strSQL = sql;
                    // The literal text "undefined" is cleared like a missing value, so no command
                    // text is built from it.
                    if (strSQL == null) { strSQL = string.Empty; }
                    else if (strSQL == "undefined") { strSQL = string.Empty; }
                    var json = new StringBuilder();
                    var sw = new StringWriter(json);
                    var jsonWriter = new JsonTextWriter(sw);
                    DataTable dt = new DataTable();
                    using (SqlConnection conn = new SqlConnection(mZalveviaConnection))
                    {
                        string SystemCommand = null;
                        string SystemQuery = null;
                        // The connection is opened before the command is built and closed by the
                        // using block even if the reader throws.
                        conn.Open();
                        if (!string.IsNullOrEmpty(strSQL))
                        {
                            // Every "@UserID" in the query is replaced with the session user's ID
                            // as plain text, so the query sees that user's value.
                            SystemCommand = strSQL.Replace("@UserID", SessionHelper.UserID.ToString());
                            SystemQuery = string.Format(SystemCommand);
                        }
                        SqlCommand viewCmd = new SqlCommand(SystemQuery, conn);

                        var columns = new Dictionary<string, object>();
                        var row = new List<Dictionary<string, string>>();
                        // The whole result set is loaded into dt before any rows are compared.
                        using (SqlDataReader DBRecordset = viewCmd.ExecuteReader())
                        {
                            dt.Load(DBRecordset);
                            // DataRowComparer.Default compares rows by all column values. If three
                            // rows are loaded and two are identical, the copy below holds two
                            // rows.
                            var distinctRows = (from DataRow dRow in dt.AsEnumerable() select dRow).Distinct(DataRowComparer.Default);
                            // CopyToDataTable throws on a source with no rows, so an empty result
                            // keeps the loaded table, which still has its columns.
                            if (dt.Rows.Count > 0)
                            {
                                dt = distinctRows.CopyToDataTable();
                            }

                            DBRecordset.Close();
                            conn.Close();
                            // Returned from inside both using blocks, so the reader and the
                            // connection are disposed as the method exits.
                            return dt;
                        }
                    }
                }
                else
                {
                    // No stored query means no table; callers get null rather than an empty
                    // DataTable.
                    return null;
                }

            }
            catch (Exception ex)
            {
                /// Error Handling
                var objErr = new ErrorLogHandling();
                // Errors from the lookup, the connection or the query itself are logged with this
                // method's path and rethrown.
                objErr.SaveError(String.Empty, "System", "DashboardComponentWizardRepository/GetExportTableByDashboardComponentWizardTableType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetExportTableByDashboardComponentWizardTableType");
                throw ex;
            }
        }

        #endregion Other methods
    }
}
