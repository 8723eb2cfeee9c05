/*
 * Keeps one time sheet setting per user in the database context inherited from the base
 * repository, and maps those rows to TimeSheetSettingModel objects. GetTimeSheetActionMetrix lists
 * every user with their IsRequired flag, and AddTimeSheetSettingMultiple replaces the stored
 * settings with a supplied list. The other two methods read a single user's setting or all
 * settings. Each method writes any failure to ErrorLogHandling under the "System" user and then
 * rethrows it, so callers get an exception rather than a null or false result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using CalvoVio.ErrorHanddling;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using CalvoVio.DAL;
using CalvoVio.Model.Helper;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Class for Time Sheet Setting.
    /// </summary>
    public class TimeSheetSettingRepository : BaseRepository<TimeSheetSetting, CalvoVioDBContext>, ITimeSheetSettingRepository
    {
        #region Methods

        #region Get_Action_Metrix

        public IList<TimeSheetSettingModel> GetTimeSheetActionMetrix()
        {
            IList<TimeSheetSettingModel> lstResult = null;
            try
            {
                // Builds one row per user, not per setting. A correlated subquery takes IsRequired
                // from that user's first setting, and ?? false covers both a missing setting and a
                // null flag. For example, a user with no setting row appears with IsRequired
                // false. The list is sorted by DisplayName.
                lstResult = dataContext.Users.Select(qc => new TimeSheetSettingModel
                {
                    UserID = qc.UserID,
                    DisplayName = qc.DisplayName,
                    IsRequired = (dataContext.TimeSheetSettings.Where(t => t.UserID == qc.UserID).Select(t => t.IsRequired).FirstOrDefault() ?? false),
                }).OrderBy(u => u.DisplayName).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling handling = new ErrorLogHandling();
                handling.SaveError("", "System", "TimeSheetSettingRepository/GetTimeSheetActionMetrix", ex.StackTrace.ToString(),
                                      ex.Message.ToString(), "Error generating at Get Time Sheet Action Metrix.");
                // Rethrowing here means the null initial value of lstResult is never returned when
                // the query fails.
                throw ex;
            }
            return lstResult;
        }

        #endregion 

        public bool AddTimeSheetSettingMultiple(IList<TimeSheetSettingModel> timesheetsettingModel)
        {
            bool blnSuccess = false;

            try
            {
                // Loads every setting row, not only those for users in the input list, so the
                // whole table is replaced rather than merged.
                List<TimeSheetSetting> lstSettings = dataContext.TimeSheetSettings.Select(q => q).ToList();

                if(lstSettings.Count > 0)
                {
                    foreach(TimeSheetSetting timesheetsetting in lstSettings)
                    {
                        // Existing rows are passed to Delete before any new row is added. With an
                        // empty input list, the old rows are deleted and nothing is added back.
                        Delete(timesheetsetting);
                    }
                }

                foreach (TimeSheetSettingModel item in timesheetsettingModel)
                {
                    TimeSheetSetting timeSheetSettingModel = new TimeSheetSetting();
                    // The ID is copied from the caller's model as given instead of being left for
                    // the database to assign.
                    timeSheetSettingModel.TimeSheetSettingID = item.TimeSheetSettingID;
                    timeSheetSettingModel.UserID = item.UserID;
                    timeSheetSettingModel.TimeRecordActivityIDs = item.TimeRecordActivityIDs;
                    timeSheetSettingModel.IsRequired = item.IsRequired;
                    // The creator is the current session user, while UpdatedUser comes from the
                    // incoming item. CreatedAt is stamped with local server time, and UpdatedAt is
                    // left unset.
                    timeSheetSettingModel.CreatedUser = SessionHelper.UserID;
                    timeSheetSettingModel.UpdatedUser = item.UpdatedUser;
                    timeSheetSettingModel.CreatedAt = DateTime.Now;
                    this.AddNew(timeSheetSettingModel);
                }
                // This is reached only if every delete and add ran without throwing. On any
                // failure the method rethrows, so false is never actually returned.
                blnSuccess = true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string strError = string.Empty;
                // strError is reassigned for each failing entity, so the logged text holds the
                // header and property errors of the last entity in the list.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    strError = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // Appends one line per failed property, for example - Property: "UserID",
                        // Error: "...", under that entity's header.
                        strError += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling handling = new ErrorLogHandling();
                handling.SaveError("", "System", "TimeSheetSettingRepository/AddTimeSheetSettingMultiple", dbEx.StackTrace.ToString(),
                                      dbEx.Message.ToString(), strError);
                // Rethrows the validation exception after logging, so the general catch below does
                // not log it a second time.
                throw dbEx;

            }
            catch (Exception ex)
            {
                ErrorLogHandling handling = new ErrorLogHandling();
                handling.SaveError("", "System", "TimeSheetSettingRepository/AddTimeSheetSettingMultiple", ex.StackTrace.ToString(),
                                      ex.Message.ToString(), "Error generating at Add Time Sheet Setting Multiple");
                throw ex;
            }
            return blnSuccess;
        }

        public TimeSheetSettingModel GetTimeSheetSettingByUserID(int userId)
        {
            TimeSheetSettingModel Result = null;
            try
            {
                // Returns the first setting row for the user, or null if none exists. A null
                // IsRequired is mapped to false, as in the user matrix.
                Result = dataContext.TimeSheetSettings.Where(log => log.UserID == userId).Select(log => new TimeSheetSettingModel
                {
                    TimeRecordActivityIDs = log.TimeRecordActivityIDs,
                    IsRequired = log.IsRequired ?? false,
                    UserID = log.UserID,
                    CreatedAt = log.CreatedAt,
                    CreatedUser = log.CreatedUser,
                    UpdatedAt = log.UpdatedAt,
                    UpdatedUser = log.UpdatedUser,
                    TimeSheetSettingID = log.TimeSheetSettingID,
                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling handling = new ErrorLogHandling();
                handling.SaveError("", "System", "TimeSheetSettingRepository/GetTimeSheetSettingByUserID", ex.StackTrace.ToString(),
                                      ex.Message.ToString(), "Error generating at Get Time Sheet Setting By User ID");
                throw ex;
            }
            return Result;
        }

        /// <summary>
        /// Get All Time Sheet Setting Metrix List.
        /// </summary>
        public IList<TimeSheetSettingModel> GetAllTimeSheetSettingMetrixList()
        {
            List<TimeSheetSettingModel> timesheetLogModel = null;
            try
            {


                // Reads all setting rows with no filter or ordering. An empty table gives an empty
                // list, not null.
                timesheetLogModel = dataContext.TimeSheetSettings.Select(log => new TimeSheetSettingModel
                {
                    TimeRecordActivityIDs = log.TimeRecordActivityIDs,
                    IsRequired = log.IsRequired ?? false,
                    UserID = log.UserID,
                    CreatedAt = log.CreatedAt,
                    CreatedUser = log.CreatedUser,
                    UpdatedAt = log.UpdatedAt,
                    UpdatedUser = log.UpdatedUser,
                    TimeSheetSettingID = log.TimeSheetSettingID,
                }).ToList();


            }
            catch (Exception ex)
            {
                ErrorLogHandling handling = new ErrorLogHandling();
                handling.SaveError("", "System", "QuoteVersionReportSettingRepository/GetAllTimeSheetSettingMetrixList", ex.StackTrace.ToString(),
                                      ex.Message.ToString(), "Error generating at Get All Time Sheet Setting Metrix List");
                throw ex;
            }
            return timesheetLogModel;
        }



        #endregion
    }
}
