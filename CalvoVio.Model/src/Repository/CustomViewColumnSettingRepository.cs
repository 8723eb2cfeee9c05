/*
 * Reads and maintains the rows that tie a custom view to module columns, each row carrying a
 * visibility flag and audit fields. The read methods join or filter CustomViewColumnSettings
 * against ModuleColumns through the inherited dataContext, project into
 * CustomViewColumnSettingModel and sort by ColumnName. The add method inserts a row for a new view
 * and column pair, or re-enables the existing one; the delete method removes one matching pair.
 * Each method logs a failure through ErrorLogHandling with its own source string and then throws
 * the exception again, so callers still see every error.
 */
namespace CalvoVio.Model.Repository
{
    using System;
    using System.Dynamic;
    using CalvoVio.Helper;
    using System.Linq;
    using CalvoVio.DAL;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using CalvoVio.ErrorHanddling;
    using CalvoVio.Helper.Enum;
    using CalvoVio.Model.DTO;
    using System.Data.Entity;
    using CalvoVio.DAL.Entity;
    using CalvoVio.Model.Repository.Interface;
    using System.Data.Entity.Validation;

    /// <summary>
    /// Depends on BaseRepository for dataContext and for the AddNew, Update and Delete calls used
    /// below.
    /// </summary>
    public class CustomViewColumnSettingRepository : BaseRepository<CustomViewColumnSetting, CalvoVioDBContext>, ICustomViewColumnSettingRepository
    {
        #region Method

        /// <summary>
        /// Method to get all custom visiblity
        /// </summary>
        /// <param name="customviewId"></param>
        /// <returns></returns>
        public IList<CustomViewColumnSettingModel> GetAllCustomViewColumnSetting(int customviewId)
        {
            // Remains null only if the query throws, and in that case the catch rethrows, so
            // callers always receive a list, which may be empty.
            List<CustomViewColumnSettingModel> DefaultCollection = null;
            // Inner join, so a setting whose ModuleColumnID has no matching module column is
            // dropped. The query is only built here; it runs at ToList inside the try, so database
            // errors are still caught and logged.
            var customviewcolumn = from customviewcolumns in dataContext.CustomViewColumnSettings
                                   join modulecolumn in dataContext.ModuleColumns
                                   on customviewcolumns.ModuleColumnID equals modulecolumn.ModuleColumnID
                                   where customviewcolumns.CustomViewID == customviewId
                                   select new { customviewcolumns, modulecolumn };
            // Keeps only settings with IsVisible false, so rows marked visible for this view are
            // left out of the result.
            var customviewcolumn2 = from cm in customviewcolumn where cm.customviewcolumns.IsVisible == false select cm;
            try
            {
                // Projection and OrderBy are composed onto the query, and ToList runs it as one
                // database call that returns rows sorted by column name.
                DefaultCollection = (from result in customviewcolumn2
                                     select new CustomViewColumnSettingModel
                                     {
                                         CustomeViewColumnSettingID = result.customviewcolumns.CustomeViewColumnSettingID,
                                         ModuleColumnID = result.customviewcolumns.ModuleColumnID,
                                         CustomViewID = result.customviewcolumns.CustomViewID,
                                         ColumnName = result.modulecolumn.ColumnName,
                                         ModuleID = result.modulecolumn.ModuleID,
                                         IsVisible = result.customviewcolumns.IsVisible,
                                         CreatedUser = result.customviewcolumns.CreatedUser,
                                         UpdatedUser = result.customviewcolumns.UpdatedUser,
                                         CreatedAt = result.customviewcolumns.CreatedAt,
                                         UpdatedAt = result.customviewcolumns.UpdatedAt
                                     }).OrderBy(c => c.ColumnName).ToList<CustomViewColumnSettingModel>();

            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                // The arguments are an empty first value, the System category, a source path
                // naming this method, the stack trace, the message and a fixed description.
                objErrorHandling.SaveError("", Convert.ToString(SystemEnum.ErrorLog.System), "CustomViewColumnSettingRepository/GetAllCustomViewColumnSetting", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All CustomViewColumnSetting");
                throw ex;
            }
            return DefaultCollection;
        }

        /// <summary>
        /// Save functions
        /// </summary>
        /// <param name="customviewsettingModel"></param>
        public int AddCustomViewColumnSetting(CustomViewColumnSettingModel customviewsettingModel)
        {
            try
            {
                // Whether the view and column pair already exists decides the branch. For view 5
                // and column 12 with no row, a new row is inserted using the model's IsVisible; if
                // a row exists, it is updated instead.
                var result = dataContext.CustomViewColumnSettings.Any(cvcs => cvcs.CustomViewID == customviewsettingModel.CustomViewID && cvcs.ModuleColumnID == customviewsettingModel.ModuleColumnID);
                if (!result)
                {
                    var NewItem = new CustomViewColumnSetting();
                    NewItem.ModuleColumnID = customviewsettingModel.ModuleColumnID;
                    NewItem.IsVisible = customviewsettingModel.IsVisible;
                    NewItem.CreatedUser = customviewsettingModel.CreatedUser;
                    NewItem.CustomViewID = customviewsettingModel.CustomViewID;
                    // Both timestamps come from the local server clock, not from the model.
                    NewItem.CreatedAt = DateTime.Now;
                    NewItem.UpdatedUser = customviewsettingModel.UpdatedUser;
                    NewItem.UpdatedAt = DateTime.Now;

                    AddNew(NewItem);
                    return NewItem.CustomeViewColumnSettingID;
                }
                else
                {
                    // Reloads the row that the Any check found, matching on the same view and
                    // column pair.
                    var oldColumn = dataContext.CustomViewColumnSettings.FirstOrDefault(cvcs => cvcs.CustomViewID == customviewsettingModel.CustomViewID && cvcs.ModuleColumnID == customviewsettingModel.ModuleColumnID);
                    // Forces the row visible whatever IsVisible the model carries, and keeps its
                    // original CreatedUser and CreatedAt.
                    oldColumn.IsVisible = true;
                    oldColumn.UpdatedUser = customviewsettingModel.UpdatedUser;
                    oldColumn.UpdatedAt = DateTime.Now;

                    // Update returns through the same value path as the insert branch, so callers
                    // always get the key of the affected row.
                    Update(oldColumn);
                    return oldColumn.CustomeViewColumnSettingID;
                }


            }
            catch (DbEntityValidationException e)
            {
                string fullErrorMessage = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    // Starts the message with the failing entity's type name and its tracked
                    // state.
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);

                    foreach (var ve in eve.ValidationErrors)
                    {
                        // Adds one line per failed property, for example a property name followed
                        // by its validation message.
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                // Unlike the general catch, this passes the built validation text as the
                // description so the log shows which properties failed.
                objErrorHandling.SaveError("", Convert.ToString(SystemEnum.ErrorLog.System), "CustomViewColumnSettingRepository/AddCustomViewColumnSetting", e.StackTrace.ToString(), e.Message.ToString(), fullErrorMessage);
                throw e;
            }

            catch (Exception ex)
            {
                ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                // Other failures are logged with an empty description, so the log entry relies on
                // the message and the stack trace.
                objErrorHandling.SaveError("", Convert.ToString(SystemEnum.ErrorLog.System), "CustomViewColumnSettingRepository/AddCustomViewColumnSetting", ex.StackTrace.ToString(), ex.Message.ToString(), "");

                throw ex;
            }


        }

        /// <summary>
        /// This method will get the visible columns of custom view for particular module. 
        /// </summary>
        /// <param name="customviewId"></param> Id of the custom view
        /// <param name="securitykeyId"></param> Module id used to get all visible columns
        /// <returns></returns>
        public IList<CustomViewColumnSettingModel> GetColumnVisibleAssignToCustomView(int customviewId, int securitykeyId)
        {
            List<CustomViewColumnSettingModel> ColumnCollection = null;
            try
            {
                // Collects every ModuleColumnID that has a setting row for the view, whatever its
                // IsVisible value. The list is materialized so that Contains below can be sent to
                // the database as a list of values.
                List<int?> moduleColumnID = dataContext.CustomViewColumnSettings.Where(cv => cv.CustomViewID == customviewId).Select(cv => cv.ModuleColumnID).ToList();

                // Keeps module columns of the given module that appear in the view's list. With an
                // empty list, nothing matches and the result is empty.
                var CustomViewColumnSetting = (from column in dataContext.ModuleColumns
                                               where (moduleColumnID.Contains(column.ModuleColumnID) && column.ModuleID == securitykeyId)
                                               select new CustomViewColumnSettingModel
                                               {
                                                   // Only the column ID, name and module are filled;
                                                   // the setting ID, IsVisible and audit fields keep
                                                   // their default values.
                                                   ModuleColumnID = column.ModuleColumnID,
                                                   ColumnName = column.ColumnName,
                                                   ModuleID = column.ModuleID
                                               }).OrderBy(c => c.ColumnName).ToList<CustomViewColumnSettingModel>();

                ColumnCollection = CustomViewColumnSetting;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                objErrorHandling.SaveError("", Convert.ToString(SystemEnum.ErrorLog.System), "CustomViewColumnSettingRepository/GetColumnVisibleAssignToCustomView", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Column Visible Assign To CustomView");
                throw ex;
            }
            return ColumnCollection;
        }

        /// <summary>
        /// This method is used to return the  column records not availble to customview
        /// </summary>
        /// <param name="customviewId"></param>
        /// <param name="securitykeyId"></param>
        /// <returns></returns>
        public IList<CustomViewColumnSettingModel> GetColumnNotVisibleAssignToCustomview(int customviewId, int securitykeyId)
        {
            List<CustomViewColumnSettingModel> AdminVisibilityCollection = null;
            try
            {
                // Same list of the view's column IDs as in the method above, so the two methods
                // split a module's columns into complementary sets.
                List<int?> moduleColumnID = dataContext.CustomViewColumnSettings.Where(cv => cv.CustomViewID == customviewId).Select(cv => cv.ModuleColumnID).ToList();

                // Negated Contains keeps the columns of the module with no setting row for the
                // view. Example: module columns 1, 2 and 3, with rows for 1 and 3, give column 2
                // here and columns 1 and 3 from the method above; with no rows, every column of
                // the module is returned.
                var CustomViewColumnSetting = (from column in dataContext.ModuleColumns
                                               where (!moduleColumnID.Contains(column.ModuleColumnID) && column.ModuleID == securitykeyId)
                                               select new CustomViewColumnSettingModel
                                               {
                                                   // As above, the setting-specific fields are left at
                                                   // their defaults because no setting row exists for
                                                   // these columns.
                                                   ModuleColumnID = column.ModuleColumnID,
                                                   ColumnName = column.ColumnName,
                                                   ModuleID = column.ModuleID
                                               }).OrderBy(c => c.ColumnName).ToList<CustomViewColumnSettingModel>();

                AdminVisibilityCollection = CustomViewColumnSetting;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                objErrorHandling.SaveError("", Convert.ToString(SystemEnum.ErrorLog.System), "CustomViewColumnSettingRepository/GetColumnNotVisibleAssignToCustomview", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Column Not Visible Assign To Customview");
                throw ex;
            }
            return AdminVisibilityCollection;
        }

        /// <summary>
        /// This Method is used to delete CustomView Visible To CustomView
        /// </summary>
        /// <param name="customViewID"></param>
        /// <param name="ModuleColumnID"></param>
        public void DeleteCustomViewVisibleToCustomView(int customViewID, int ModuleColumnID)
        {
            try
            {

                // Matches the same view and column pair used by the add method; if several rows
                // match, only the first one returned is deleted.
                var itemToDelete = dataContext.CustomViewColumnSettings.Where(cvcs => cvcs.CustomViewID == customViewID && cvcs.ModuleColumnID == ModuleColumnID).FirstOrDefault();

                // A missing pair is a silent no-op rather than an error, so repeated deletes of
                // the same pair do not fail.
                if (itemToDelete != null)
                {
                    this.Delete(itemToDelete);
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                // Logged with this method's source path, and the exception is then thrown again to
                // the caller.
                objErrorHandling.SaveError("", Convert.ToString(SystemEnum.ErrorLog.System), "CustomViewColumnSettingRepository/DeleteCustomViewVisibleToCustomView", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Custom View Visible To CustomView");
                throw ex;
            }
        }

        #endregion
    }
}
