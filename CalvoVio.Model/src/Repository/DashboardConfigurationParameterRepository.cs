/*
 * Manages the links between dashboard configurations and parameters. It lists the parameters
 * linked to a configuration together with each link's default value, and it lists the active
 * parameters that are not yet linked. It also adds or updates a link keyed by the pair of
 * configuration ID and parameter ID, and deletes a link by its own ID. Reads query dataContext
 * directly, while writes go through the inherited AddNew, Update and Delete helpers. Every method
 * that fails logs the exception through ErrorLogHandling.SaveError with its own location string
 * and then rethrows it, so callers still receive the failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using CalvoVio.ErrorHanddling;
namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The dataContext field and the AddNew, Update and Delete helpers used below come from
    /// BaseRepository, which is typed for this entity and context.
    /// </summary>
    public class DashboardConfigurationParameterRepository : BaseRepository<DashboardConfigurationParameter, DAL.CalvoVioDBContext>, IDashboardConfigurationParameterRepository
    {
        /// <summary>
        /// Method to get the parameter list based on dashboard configuration id
        /// </summary>
        public IList<DashboardConfigurationParameterModel> GetParameterAssignToDashboardConfiguration(int dashboardConfigurationId)
        {
            try
            {
                // Collects the parameter IDs linked to this configuration and materializes them
                // into an in-memory list, which the next query uses through Contains.
                List<int> moduleColumnID = dataContext.DashboardConfigurationParameters.Where(cv => cv.DashboardConfigurationID == dashboardConfigurationId).Select(cv => cv.ParameterID).ToList();
                // Joins parameters to link rows on ParameterID and keeps only link rows of this
                // configuration whose parameter is active. Each result merges parameter metadata
                // with the link's DefaultValue and key, and results are ordered by Name. For
                // example, if parameters 3 and 5 are linked to configuration 7 and parameter 5 is
                // inactive, only parameter 3 is returned.
                List<DashboardConfigurationParameterModel> parameterList = dataContext.Parameters.Join(dataContext.DashboardConfigurationParameters, column => column.ParameterID, fp => fp.ParameterID, (column, fp) => new
                {
                    column,
                    fp
                }).Where(c => moduleColumnID.Contains(c.column.ParameterID) && c.fp.DashboardConfigurationID == dashboardConfigurationId && c.column.IsActive == true).Select(c => new DashboardConfigurationParameterModel
                {
                    ParameterID = c.column.ParameterID,
                    Name = c.column.Name,
                    Label = c.column.Label,
                    DashboardConfigurationID = c.fp.DashboardConfigurationID,
                    DefaultValue = c.fp.DefaultValue,
                    Type = c.column.Type,
                    IsMultiSelect = c.column.IsMultiSelect,
                    DashboardConfigurationParameterID = c.fp.DashboardConfigurationParameterID,
                    ParameterData = c.column.ParameterData
                }).OrderBy(c => c.Name).ToList();
                // When the configuration has no links, or none of its linked parameters is active,
                // this is an empty list rather than null.
                return parameterList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "DashboardConfigurationParameterRepository/GetParameterAssignToDashboardConfiguration", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetParameterAssignToDashboardConfiguration");
                throw ex;
            }
        }

        /// <summary>
        /// Method to get the parameter list not assigned to dashboard configuration
        /// </summary>
        public IList<DashboardConfigurationParameterModel> GetParameterNotAssignToDashboardConfiguration(int dashboardConfigurationId)
        {
            try
            {
                // Failures are caught by both the inner and the outer handler, so a single
                // exception is written to the error log twice before it reaches the caller.
                try
                {
                    // Holds the same linked-ID list as in the method above; here it is used to
                    // exclude IDs instead of including them.
                    List<int> moduleColumnID = dataContext.DashboardConfigurationParameters.Where(cv => cv.DashboardConfigurationID == dashboardConfigurationId).Select(cv => cv.ParameterID).ToList();
                    // Returns every active parameter whose ID is not linked to the configuration.
                    // For example, with active parameters 3, 4 and 5 and only 3 linked, parameters
                    // 4 and 5 come back sorted by name.
                    List<DashboardConfigurationParameterModel> parameterList = (from column in dataContext.Parameters
                                                                                where !moduleColumnID.Contains(column.ParameterID) && column.IsActive == true
                                                                                select new DashboardConfigurationParameterModel
                                                                                {
                                                                                    // Only ParameterID, Name and Type are filled here.
                                                                                    // Because no link row exists yet, DefaultValue,
                                                                                    // DashboardConfigurationID and the link key keep
                                                                                    // their default values.
                                                                                    ParameterID = column.ParameterID,
                                                                                    Name = column.Name,
                                                                                    Type = column.Type
                                                                                }).OrderBy(c => c.Name).ToList();
                    return parameterList;
                }
                catch (Exception ex)
                {
                    ErrorLogHandling error = new ErrorLogHandling();
                    error.SaveError("", "System", "CustomViewColumnSettingRepository/GetColumnNotVisibleAssignToCustomview", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Column Not Visible Assign To Customview");
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "DashboardConfigurationParameterRepository/GetParameterNotAssignToDashboardConfiguration", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetParameterNotAssignToDashboardConfiguration");
                throw ex;
            }
        }

        /// <summary>
        /// Method to Add new parameters to dashboardconfiguration
        /// </summary>
        public int AddDashboardConfigurationParameterPermission(DashboardConfigurationParameterModel dashboardConfigurationParameterModel)
        {
            try
            {
                // Acts as an upsert on the pair of configuration ID and parameter ID. A second
                // call with the same pair updates the existing row instead of inserting a
                // duplicate, so each pair has at most one row written by this method.
                if (!dataContext.DashboardConfigurationParameters.Any(cvcs => cvcs.ParameterID == dashboardConfigurationParameterModel.ParameterID && cvcs.DashboardConfigurationID == dashboardConfigurationParameterModel.DashboardConfigurationID))
                {
                    DashboardConfigurationParameter dashboardConfigurationParameter = new DashboardConfigurationParameter();
                    dashboardConfigurationParameter.DashboardConfigurationID = dashboardConfigurationParameterModel.DashboardConfigurationID;
                    dashboardConfigurationParameter.ParameterID = dashboardConfigurationParameterModel.ParameterID;
                    dashboardConfigurationParameter.DefaultValue = dashboardConfigurationParameterModel.DefaultValue;
                    AddNew(dashboardConfigurationParameter);
                    // The returned ID is whatever AddNew leaves on the new entity.
                    return dashboardConfigurationParameter.DashboardConfigurationParameterID;
                }
                else
                {
                    // Fetches the row that the Any check above found for the same pair.
                    DashboardConfigurationParameter dashboardConfigurationParameter = dataContext.DashboardConfigurationParameters.FirstOrDefault(cvcs => cvcs.ParameterID == dashboardConfigurationParameterModel.ParameterID && cvcs.DashboardConfigurationID == dashboardConfigurationParameterModel.DashboardConfigurationID);
                    // The key of the existing row is kept, so the caller need not send the
                    // existing DashboardConfigurationParameterID.
                    dashboardConfigurationParameter.DashboardConfigurationID = dashboardConfigurationParameterModel.DashboardConfigurationID;
                    // Since the row was matched on these same two IDs, DefaultValue is in effect
                    // the only value that changes.
                    dashboardConfigurationParameter.ParameterID = dashboardConfigurationParameterModel.ParameterID;
                    dashboardConfigurationParameter.DefaultValue = dashboardConfigurationParameterModel.DefaultValue;
                    // Returns the key of the existing row, so an update reports the same ID that
                    // the original insert produced.
                    Update(dashboardConfigurationParameter);
                    return dashboardConfigurationParameter.DashboardConfigurationParameterID;
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {

                // Builds a readable summary of the entity-validation failures and passes it to the
                // log as the detail message.
                string errorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // Each entity entry starts errorMessage over with its own header, so the
                    // logged text holds the header and errors of the last entry listed.
                    errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                                                                validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // Adds one line per failing property, for example a line in the form -
                        // Property: "DefaultValue", Error: "..." that follows the entity header.
                        errorMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var error = new ErrorLogHandling();
                error.SaveError("", "System", "DashboardConfigurationParameterRepository/AddDashboardConfigurationParameterPermission", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessage);
                throw dbEx;

            }
            catch (Exception ex)
            {
                // Any failure other than validation is logged with an empty detail message and
                // rethrown.
                var error = new ErrorLogHandling();
                error.SaveError("", "System", "DashboardConfigurationParameterRepository/AddDashboardConfigurationParameterPermission", ex.StackTrace.ToString(), ex.Message.ToString(), "");
                throw ex;
            }
        }

        /// <summary>
        /// Method to Delete parameters  from dashboardconfiguration
        /// </summary>
        public bool DeleteDashboardConfigurationParameter(int dashboardConfigurationParameterId)
        {
            try
            {
                bool result = false;
                // The lookup uses the link row's own key, not the pair of configuration ID and
                // parameter ID used when adding.
                DashboardConfigurationParameter dashboardConfigurationParameter = dataContext.DashboardConfigurationParameters.Where(rp => rp.DashboardConfigurationParameterID == dashboardConfigurationParameterId).FirstOrDefault();
                // A missing row does not throw. The method returns false instead, and it returns
                // true only after Delete has returned without an exception.
                if (dashboardConfigurationParameter != null)
                {
                    Delete(dashboardConfigurationParameter);
                    result = true;
                }
                else
                {
                    result = false;
                }
                return result;

            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "DashboardConfigurationParameterRepository/DeleteDashboardConfigurationParameter", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteDashboardConfigurationParameter");
                throw ex;
            }
        }
    }
}
