/*
 * Reads and writes per-security-key settings holding an EnableFlexGraphs flag, using the base
 * repository's Update and AddNew and its shared dataContext. The two list reads and the single-key
 * read run stored procedures through Entity Framework's SqlQuery. They map the rows to
 * FlexChartSettingModel, and the list reads then sort them by SecurityKeyName in memory. Writes
 * are keyed by SecurityKeyID: AddFlexChartSetting updates the existing row or inserts one.
 * UpdateFlexChartSetting only switches the flag off, so the row stays and a later add can turn it
 * back on. Read failures are logged through ErrorLogHandling and rethrown.
 */
#region using

using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

#endregion using

namespace CalvoVio.Model.Repository
{
    public class FlexChartSettingRepository : BaseRepository<CalvoVio.DAL.Entity.FlexChartSetting, CalvoVioDBContext>, CalvoVio.Model.Repository.Interface.IFlexChartSettingRepository
    {
        /// <summary>
        /// Returns one model per procedure row with ID, key, key name and flag; a procedure that
        /// returns no rows gives an empty list, not null.
        /// </summary>
        public IList<FlexChartSettingModel> GetModuleAssignToFlexChart()
        {
            List<FlexChartSettingModel> flexchart;

            try
            {
                // SqlQuery runs the text as raw SQL and materializes FlexChartSettingDatas
                // entities. The Select and OrderBy after it run in memory on those rows, not in
                // the database. Rows with a null SecurityKeyName sort first under the default
                // string comparer.
                flexchart = dataContext.FlexChartSettingDatas.SqlQuery("dbo.GetModuleAssignToFlexChart").Select(flextchart =>
                                       new FlexChartSettingModel
                                       {
                                           FlexChartSettingID = flextchart.FlexChartSettingID,
                                           SecurityKeyID = flextchart.SecurityKeyID,
                                           SecurityKeyName = flextchart.SecurityKeyName,
                                           EnableFlexGraphs = flextchart.EnableFlexGraphs
                                       }).OrderBy(fc => fc.SecurityKeyName).ToList();

                return flexchart;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // The log entry carries the stack trace and message, and the caller still receives
                // the exception afterwards.
                objErrorLogHandling.SaveError("", "System", "FlexChartSettingRepository/GetModuleAssignToFlexChart", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Module Assign To Flex Chart");
                throw ex;
            }
        }

        /// <summary>
        /// Get Module Not Assign To Flex 
        /// </summary>
        /// <returns></returns>
        public IList<FlexChartSettingModel> GetModuleNotAssignToFlexChart()
        {
            List<FlexChartSettingModel> flexchart;

            try
            {
                // Only key ID and name are mapped here, so FlexChartSettingID and EnableFlexGraphs
                // stay at their defaults in every returned model.
                flexchart = dataContext.SecurityKeyWithFlexChartSettings.SqlQuery("dbo.GetModuleNotAssignToFlexChart").Select(flextable =>
                                       new FlexChartSettingModel
                                       {
                                           SecurityKeyID = flextable.SecurityKeyID,
                                           SecurityKeyName = flextable.SecurityKeyName
                                       }).OrderBy(fc => fc.SecurityKeyName).ToList();

                return flexchart;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "FlexTableSettingRepository/GetModuleNotAssignToFlex", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Module Not Assign To Flex");
                throw ex;
            }
        }

        /// <summary>
        /// Add Flex Chart Setting
        /// </summary>
        /// <param name="flexchartsettingModel"></param>
        /// <returns></returns>
        public bool AddFlexChartSetting(FlexChartSettingModel flexchartsettingModel)
        {
            try
            {
                // FirstOrDefault picks the first row stored for this SecurityKeyID, or null when
                // the key has none, which decides between updating and inserting.
                var fchartsetting = dataContext.FlexChartSettings.Where(fts => fts.SecurityKeyID == flexchartsettingModel.SecurityKeyID).FirstOrDefault();

                if (fchartsetting != null)
                {
                    // Only the flag changes on an existing row; CreatedAt and UpdatedAt keep their
                    // stored values. Example: key 7 is stored with the flag on and the model
                    // passes false, so the same row ends with false and no new row is added.
                    fchartsetting.EnableFlexGraphs = flexchartsettingModel.EnableFlexGraphs;
                    Update(fchartsetting);
                }
                else
                {

                    FlexChartSetting flexchartsetting = new FlexChartSetting();
                    flexchartsetting.SecurityKeyID = flexchartsettingModel.SecurityKeyID;
                    flexchartsetting.EnableFlexGraphs = flexchartsettingModel.EnableFlexGraphs;
                    // New rows get both timestamps from the local clock; CreatedUser and
                    // UpdatedUser are not set here.
                    flexchartsetting.CreatedAt = System.DateTime.Now;
                    flexchartsetting.UpdatedAt = System.DateTime.Now;
                    AddNew(flexchartsetting);
                }
                // True is returned from both branches; any failure surfaces as an exception
                // instead of false.
                return true;

            }
            catch (DbEntityValidationException ex)
            {
                // Validation failures are turned into readable text: the entity type and state,
                // then one line per failing property with its message. That text goes to the log
                // before the exception is rethrown.
                string errorMessages = string.Empty;
                // Retrieve the error messages as a list of strings.
                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var ve in validationErrors.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine +
                        string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objErrorHandling = new ErrorLogHandling();
                objErrorHandling.SaveError("", "System", "FlexChartSettingRepository/AddFlexChartSetting", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                throw ex;
            }
            catch (Exception ex)
            {
                // Other exceptions are rethrown without logging. This catch must stay after the
                // validation catch, because C# requires the more specific exception type to be
                // caught first.
                throw ex;
            }
        }

        /// <summary>
        /// Update Flex Chart Setting
        /// </summary>
        /// <param name="flexchartsettingId"></param>
        /// <returns></returns>
        public bool UpdateFlexChartSetting(int flexchartsettingId)
        {
            // Looks the row up by its own ID, not by security key. An ID with no row leaves
            // flexchartsetting null, and the next line then throws.
            var flexchartsetting = dataContext.FlexChartSettings.Where(fcs => fcs.FlexChartSettingID == flexchartsettingId).FirstOrDefault();
            // Disabling keeps the row, so a later AddFlexChartSetting for the same SecurityKeyID
            // finds it and can switch the flag back on.
            flexchartsetting.EnableFlexGraphs = false;
            Update(flexchartsetting);
            return true;
        }

        /// <summary>
        /// Get Flex Chart Setting By Security Key ID
        /// </summary>
        /// <param name="securitykeyId"></param>
        /// <returns></returns>
        public FlexChartSettingModel GetFlexChartSettingBySecurityKeyID(int securitykeyId)
        {
            FlexChartSettingModel flexchartsetting;

            try
            {
                // @p0 is bound to securitykeyId as a positional parameter. The Where then filters
                // the returned rows in memory to that key, and FirstOrDefault yields null when
                // none match.
                flexchartsetting = dataContext.FlexChartSettings.SqlQuery("GetFlexChartSettingBySecurityKeyId @p0", securitykeyId).Where(flexchart => flexchart.SecurityKeyID == securitykeyId).Select(flexchart => new FlexChartSettingModel
                                {
                                    FlexChartSettingID = flexchart.FlexChartSettingID,
                                    SecurityKeyID = flexchart.SecurityKeyID,
                                    EnableFlexGraphs = flexchart.EnableFlexGraphs,
                                    CreatedAt = flexchart.CreatedAt,
                                    CreatedUser = flexchart.CreatedUser,
                                    UpdatedAt = flexchart.UpdatedAt,
                                    UpdatedUser = flexchart.UpdatedUser
                                }).FirstOrDefault();
                return flexchartsetting;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "FlexTableSettingRepository/GetFlexChartSettingBySecurityKeyID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Flex Chart Setting By Security Key ID");
                throw ex;
            }
        }
    }
}
