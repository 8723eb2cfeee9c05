/*
 * Copies a custom view setting model onto the stored entity, for a new record or an existing one,
 * and hands the entity to the base repository's AddNew or Update. The model's
 * CustomViewSettingValue is stored in the entity's CustomViewFilterValue. Both methods handle
 * errors the same way. An entity validation failure is gathered into a readable text, logged
 * through ErrorLogHandling and reported by the return value (0 or false). Any other exception is
 * logged and then rethrown to the caller.
 */
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class CustomViewSettingRepository : BaseRepository<CustomViewSetting, DAL.CalvoVioDBContext>, ICustomViewSettingRepository
    {
        /// <summary>
        /// Builds a fresh entity from the model, ID included, and returns the entity's ID as it
        /// stands once AddNew has finished.
        /// </summary>
        public int AddNewCustomViewSetting(CustomViewSettingModel customviewsettingModel)
        {
            try
            {
                // Every mapped field is copied on its own, so a property added to the model is not
                // stored until it gets a line here.
                CustomViewSetting customviewSettingEntity = new CustomViewSetting();
                customviewSettingEntity.CustomViewSettingID = customviewsettingModel.CustomViewSettingID;
                customviewSettingEntity.CustomViewID = customviewsettingModel.CustomViewID;
                customviewSettingEntity.CustomViewFilterValue = customviewsettingModel.CustomViewSettingValue;
                customviewSettingEntity.CustomViewPageSetting = customviewsettingModel.CustomViewPageSetting;
                customviewSettingEntity.CustomViewSortingColumnName = customviewsettingModel.CustomViewSortingColumnName;
                customviewSettingEntity.SearchDefaultExpanded = customviewsettingModel.SearchDefaultExpanded;
                customviewSettingEntity.CustomViewSortingType = customviewsettingModel.CustomViewSortingType;
                customviewSettingEntity.CreatedUser = customviewsettingModel.CreatedUser;
                customviewSettingEntity.UpdatedUser = customviewsettingModel.UpdatedUser;
                customviewSettingEntity.GroupColumnID = customviewsettingModel.GroupColumnID; ;
                // The creation time is taken from the local server clock, not from the model.
                // UpdatedAt is left at its default.
                customviewSettingEntity.CreatedAt = DateTime.Now;
                AddNew(customviewSettingEntity);
                return customviewSettingEntity.CustomViewSettingID;
            }
            catch (DbEntityValidationException entityEx)
            {
                // Builds a header for each invalid entity with one line per failing property. For
                // example, one entity with two errors gives a header and two "- Property" lines.
                string message = string.Empty;
                foreach (var eve in entityEx.EntityValidationErrors)
                {
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        message += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "CustomViewSettingRepository/AddNewCustomViewSetting", entityEx.StackTrace.ToString(), entityEx.Message.ToString(), message);
                // A validation failure is not thrown. Callers must read 0 as "not added".
                return 0;
            }
            catch (Exception entityEx)
            {

                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "CustomViewSettingRepository/AddNewCustomViewSetting", entityEx.StackTrace.ToString(), entityEx.Message.ToString(), "");
                // Errors other than validation are logged and then passed on, so callers still see
                // them.
                throw entityEx;
            }

        }

        /// <summary>
        /// Loads the existing row by CustomViewSettingID and overwrites its editable fields.
        /// CreatedUser and CreatedAt are not touched, so the original creator and creation time
        /// stay as they were.
        /// </summary>
        public bool UpdateCustomViewSetting(CustomViewSettingModel customviewsettingModel)
        {
            try
            {
                // If no row has this ID, FirstOrDefault yields null. The next assignment then
                // throws, and the general handler below logs and rethrows that exception.
                CustomViewSetting customviewSettingEntity = dataContext.CustomViewSettings.FirstOrDefault(customviewsettingobj => customviewsettingobj.CustomViewSettingID == customviewsettingModel.CustomViewSettingID);
                customviewSettingEntity.CustomViewSettingID = customviewsettingModel.CustomViewSettingID;
                customviewSettingEntity.CustomViewID = customviewsettingModel.CustomViewID;
                customviewSettingEntity.CustomViewFilterValue = customviewsettingModel.CustomViewSettingValue;
                customviewSettingEntity.CustomViewPageSetting = customviewsettingModel.CustomViewPageSetting;
                customviewSettingEntity.SearchDefaultExpanded = customviewsettingModel.SearchDefaultExpanded;
                customviewSettingEntity.CustomViewSortingColumnName = customviewsettingModel.CustomViewSortingColumnName;
                customviewSettingEntity.CustomViewSortingType = customviewsettingModel.CustomViewSortingType;
                customviewSettingEntity.UpdatedUser = customviewsettingModel.UpdatedUser;
                customviewSettingEntity.GroupColumnID = customviewsettingModel.GroupColumnID;
                // Stamps the change with the local server time. The model has no say over this
                // value.
                customviewSettingEntity.UpdatedAt = DateTime.Now;
                Update(customviewSettingEntity);
                return true;
            }
            catch (DbEntityValidationException entityEx)
            {
                string message = string.Empty;
                foreach (var eve in entityEx.EntityValidationErrors)
                {
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        message += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "CustomViewSettingRepository/UpdateCustomViewSetting", entityEx.StackTrace.ToString(), entityEx.Message.ToString(), message);
                // As in AddNewCustomViewSetting, a validation failure is logged and reported as
                // false instead of being thrown.
                return false;

            }
            catch (Exception entityEx)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // The location tag names this method so that logged entries can tell updates apart
                // from additions.
                objErrorLogHandling.SaveError("", "System", "CustomViewSettingRepository/UpdateCustomViewSetting", entityEx.StackTrace.ToString(), entityEx.Message.ToString(), "");
                throw entityEx;
            }
        }
    }
}
