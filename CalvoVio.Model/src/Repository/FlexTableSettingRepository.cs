/*
 * Reads and writes flex table settings, one per security key, through the data context. Two list
 * methods run stored procedures and map the returned rows into FlexTableSettingModel objects
 * sorted by SecurityKeyName. AddFlexTableSetting inserts or updates the setting for a key.
 * UpdateFlexTableSetting switches a setting off by its ID, and GetFlexTableSettingBySecurityKeyID
 * returns a single model. Saving goes through the base class's Update and AddNew, and most methods
 * log an error through ErrorLogHandling before rethrowing it.
 */
using CalvoVio.DAL;
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.DTO;
using CalvoVio.DAL.Entity;
using System.Data.SqlClient;
using CalvoVio.Helper;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository over FlexTableSetting entities in CalvoVioDBContext, exposed through
    /// IFlexTableSettingRepository.
    /// </summary>
    public class FlexTableSettingRepository : BaseRepository<FlexTableSetting, CalvoVioDBContext>, Interface.IFlexTableSettingRepository
    {
        #region GetModuleAssignToFlexTable
        public IList<FlexTableSettingModel> GetModuleAssignToFlex()
        {
            try
            {
                // SqlQuery runs the stored procedure and returns an enumerable rather than a
                // queryable, so the Select projection and the OrderBy run in memory after all rows
                // are read.
                IList<FlexTableSettingModel> list =
                     dataContext.FlexTableSettingDatas.SqlQuery("dbo.GetModuleAssignToFlexTable")
                        .Select(flextable => new FlexTableSettingModel()
                        {
                            FlexTableSettingID = flextable.FlexTableSettingID,
                            SecurityKeyID = flextable.SecurityKeyID,
                            SecurityKeyName = flextable.SecurityKeyName,
                            EnableFlexTable = flextable.EnableFlexTable
                        }).OrderBy(f => f.SecurityKeyName).ToList();

                return list;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLog = new ErrorLogHandling();
                // Saves the method path, stack trace and message before rethrowing, so the caller
                // still receives the exception.
                errLog.SaveError("", "System", "FlexTableSettingRepository/GetModuleAssignToFlex", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Module Assign To Flex");

                throw ex;
            }
        }
        #endregion
        #region GetModuleNotAssignToFlexTable
        public IList<FlexTableSettingModel> GetModuleNotAssignToFlex()
        {
            try
            {
                // Only SecurityKeyID and SecurityKeyName are filled here. FlexTableSettingID,
                // EnableFlexTable and the audit fields keep their default values.
                IList<FlexTableSettingModel> list =
                     dataContext.SecurityKeyWithFlexTableSettings.SqlQuery("dbo.GetModuleNotAssignToFlexTable")
                        .Select(flextable => new FlexTableSettingModel()
                        {
                            SecurityKeyID = flextable.SecurityKeyID,
                            SecurityKeyName = flextable.SecurityKeyName
                        }).OrderBy(f => f.SecurityKeyName).ToList();

                return list;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "FlexTableSettingRepository/GetModuleNotAssignToFlex", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Module Not Assign To Flex");
                throw ex;
            }
        }
        #endregion
        #region AddFlexTableSetting
        /// <summary>
        /// Upserts by SecurityKeyID. An existing row gets only EnableFlexTable changed, and a
        /// missing one is created with both timestamps taken from local DateTime.Now. It returns
        /// true on success, and failures surface as exceptions rather than false.
        /// </summary>
        public bool AddFlexTableSetting(FlexTableSettingModel flextablesettingModel)
        {
            try
            {
                // FirstOrDefault means that if several rows share a SecurityKeyID, only the first
                // one returned is updated.
                FlexTableSetting flextablesetting = dataContext.FlexTableSettings.Where(fts => fts.SecurityKeyID == flextablesettingModel.SecurityKeyID).FirstOrDefault();

                if (flextablesetting != null)
                {
                    flextablesetting.EnableFlexTable = flextablesettingModel.EnableFlexTable;    
                    base.Update(flextablesetting);
                }
                else
                {
                    FlexTableSetting flextablesettings = new FlexTableSetting();
                    flextablesettings.SecurityKeyID = flextablesettingModel.SecurityKeyID;
                    flextablesettings.EnableFlexTable = flextablesettingModel.EnableFlexTable;
                    flextablesettings.CreatedAt = DateTime.Now;
                    flextablesettings.UpdatedAt = DateTime.Now;
                    base.AddNew(flextablesettings);
                }

                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds a readable message from the validation errors. For example, one entity
                // with two failing properties gives a header line followed by two "- Property"
                // lines. The header is reassigned for each entity, so the logged text holds the
                // last entity's errors.
                string errMsg = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errMsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errMsg = errMsg + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "FlexTableSettingRepository/AddFlexTableSetting", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errMsg);

                throw dbEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #region UpdateFlexTableSetting
        /// <summary>
        /// Disables the setting with the given primary key instead of deleting it. There is no
        /// try/catch, so errors reach the caller unlogged. If no row matches, flextablesetting is
        /// null and the next line throws NullReferenceException.
        /// </summary>
        public bool UpdateFlexTableSetting(int flextablesettingId)
        {
            FlexTableSetting flextablesetting = dataContext.FlexTableSettings.Where(fts => fts.FlexTableSettingID == flextablesettingId).FirstOrDefault();
            flextablesetting.EnableFlexTable = false;
            base.Update(flextablesetting);
            return true;
        }
        #endregion
        #region GetFlexTableSettingBySecurityKeyID
        public FlexTableSettingModel GetFlexTableSettingBySecurityKeyID(int securitykeyId)
        {
            try
            {
                // The Where and Select are translated into one database query. The result includes
                // the created and updated audit fields, and FirstOrDefault returns null when no
                // setting exists for the key.
                var flextablesetting = dataContext.FlexTableSettings.Where(flextable => flextable.SecurityKeyID == securitykeyId).Select(flextable => new FlexTableSettingModel()
                {
                    FlexTableSettingID = flextable.FlexTableSettingID,
                    SecurityKeyID = flextable.SecurityKeyID,
                    EnableFlexTable = flextable.EnableFlexTable,
                    CreatedAt = flextable.CreatedAt,
                    CreatedUser = flextable.CreatedUser,
                    UpdatedAt = flextable.UpdatedAt,
                    UpdatedUser = flextable.UpdatedUser
                }).FirstOrDefault();

                return flextablesetting;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "FlexTableSettingRepository/GetFlexTableSettingBySecurityKeyID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Flex Table Setting By Security Key ID");

                throw ex;
            }
        }
        #endregion
    }
}
