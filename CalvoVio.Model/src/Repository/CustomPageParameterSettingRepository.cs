/*
 * Reads, adds and removes the parameter settings of a custom page, where each setting pairs a
 * header placeholder with a row parameter for one header and row. Reads query dataContext directly
 * and project each row into a CustomPageParameterSettingModel, while writes go through the
 * inherited AddNew, GetBy and Delete helpers. Read and delete failures are logged through
 * ErrorLogHandling and rethrown. The add method logs entity validation failures and reports them
 * as 0, and rethrows any other error without logging it.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// CustomPageParameterSetting Repository.
    /// </summary>
    public class CustomPageParameterSettingRepository : BaseRepository<CustomPageParameterSetting, CalvoVioDBContext>, ICustomPageParameterSettingRepository
    {
        /// <summary>
        ///To Get All Page Parameter Setting
        /// </summary>
        /// <param name="CustomPageHeaderID">int</param>
        /// <param name="CustomPageRowID">int</param>
        /// <returns>list of CustomPageParameterSettingModel</returns>
        public IList<CustomPageParameterSettingModel> GetAllCustomPageParameterSetting(int CustomPageHeaderID, int CustomPageRowID)
        {
            List<CustomPageParameterSettingModel> CustomPageParameterSettingModel;
            try
            {
                 // Both IDs must match, so settings are split per header and row pair. The
                 // projection runs inside the query, so only the five mapped fields are loaded.
                 // Results are ordered by placeholder text, so placeholders stored as "B" then "A"
                 // come back as "A", "B". When nothing matches, the result is an empty list, not
                 // null.
                 CustomPageParameterSettingModel = dataContext.CustomPageParameterSettings.Where(custompageparametersetting => custompageparametersetting.CustomPageHeaderID == CustomPageHeaderID && custompageparametersetting.CustomPageRowID == CustomPageRowID).Select(custompageparametersetting => new CustomPageParameterSettingModel()
                {
                    ParameterID = custompageparametersetting.ParameterID,
                    CustomPageHeaderID = custompageparametersetting.CustomPageHeaderID,
                    HeaderPlaceholder = custompageparametersetting.HeaderPlaceholder,
                    CustomPageRowID = custompageparametersetting.CustomPageRowID,
                    RowParameter = custompageparametersetting.RowParameter
                }).OrderBy(f => f.HeaderPlaceholder).ToList();
                return CustomPageParameterSettingModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _error = new ErrorLogHandling();
                // The log entry names this method as its source and keeps the stack trace and
                // message, then the exception is rethrown so the caller still sees the failure.
                _error.SaveError(string.Empty, "System", "CustomPageParameterSettingRepository/GetALLCustomPageParameterSetting", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All GetALLCustomPageParameterSetting");
                throw ex;
            }
        }


        /// <summary>
        /// To Add New Custom Page Parameter Setting
        /// </summary>
        /// <param name="customPageParameterSettingModel">CustomPageParameterSettingModel</param>
        /// <returns>ParameterID</returns>
        public int AddNewCustomPageParameterSetting(CustomPageParameterSettingModel customPageParameterSettingModel)
        {
            try
            {
                // ParameterID is not copied from the model and UpdatedAt is not set here. Only
                // CreatedAt is filled, from local server time.
                CustomPageParameterSetting customPageParameterSetting = new CustomPageParameterSetting();
                customPageParameterSetting.CustomPageHeaderID = customPageParameterSettingModel.CustomPageHeaderID;
                customPageParameterSetting.HeaderPlaceholder = customPageParameterSettingModel.HeaderPlaceholder;
                customPageParameterSetting.CustomPageRowID = customPageParameterSettingModel.CustomPageRowID;
                customPageParameterSetting.RowParameter = customPageParameterSettingModel.RowParameter;
                customPageParameterSetting.CreatedUser = customPageParameterSettingModel.CreatedUser;
                customPageParameterSetting.UpdatedUser = customPageParameterSettingModel.UpdatedUser;
                customPageParameterSetting.CreatedAt = DateTime.Now;
                AddNew(customPageParameterSetting);
                // The key is read from the entity after AddNew has run, so the caller gets
                // whatever ParameterID the entity holds once it has been added.
                return customPageParameterSetting.ParameterID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // Builds one text for the log: the failing entity's type and state, then one line
                // for each property error with its name and message.
                string exep = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    exep = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                       eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        exep = exep + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling _error = new ErrorLogHandling();
                _error.SaveError(string.Empty, "System", "CustomPageParameterSettingRepository/AddNewCustomPageParameterSetting", e.StackTrace.ToString(), e.Message.ToString(), exep);


                // Validation failures come back as 0 instead of an exception, so callers must
                // treat 0 as an insert that did not happen.
                return 0;
            }
            catch (Exception ex)
            {
                // Errors other than validation errors are rethrown here without being logged.
                throw ex;
            }

        }


        /// <summary>
        /// To Delete Custom Page Parameter Setting
        /// </summary>
        /// <param name="ParameterID">int</param>
        /// <returns>true/false</returns>
        public bool DeleteCustomPageParameterSetting(int ParameterID)
        {
            try
            {
                // A missing row is not an error. The lookup simply returns null, and the delete is
                // skipped.
                var customPageParameterSettingEntity = GetBy(f => f.ParameterID == ParameterID);
                if (customPageParameterSettingEntity != null)
                {
                    Delete(customPageParameterSettingEntity);
                }
                // True is returned whether or not a row existed, so it only means that no
                // exception was thrown.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _error = new ErrorLogHandling();
                _error.SaveError(string.Empty, "System", "CustomPageParameterSettingRepository/DeleteCustomPageParameterSetting", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete CustomPage Parameter Setting");
                throw ex;
            }
        }

    }

}
