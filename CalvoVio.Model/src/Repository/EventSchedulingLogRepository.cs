/*
 * Reads, inserts and time-window checks EventSchedulingLog rows using the dataContext, AddNew and
 * GetifAny helpers from BaseRepository. Each method records a failure through ErrorLogHandling,
 * tagged "class/method", and then rethrows it. The one exception is an entity validation failure
 * during insert, which is logged in detail and reported by returning 0.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;

#endregion

namespace CalvoVio.Model.Repository
{
    public class EventSchedulingLogRepository : BaseRepository<EventSchedulingLog, CalvoVioDBContext>,
        IEventSchedulingLogRepository
    {
        #region public method

        /// <summary>
        ///     get scheduling log by scheduling ID
        /// </summary>
        /// <param name="schedulingId">Integer</param>
        /// <returns>IList<EventSchedulingLogModel></returns>
        public IList<EventSchedulingLogModel> GetSchedulingLogBySchedulingID(int schedulingId)
        {
            try
            {
                // The query is deferred. It is built here and projected into models, but it only
                // reaches the database when ToList runs below, so database errors are still caught
                // by this try.
                var schedulingLogs = from log in dataContext.EventSchedulingLogs
                    where log.SchedulingID == schedulingId
                    select new EventSchedulingLogModel
                    {
                        SchedulingID = log.SchedulingID,
                        SchedulingLogDate = log.SchedulingLogDate,
                        SchedulingLogID = log.SchedulingLogID,
                        IsSuccess = log.IsSuccess
                    };
                // The rows are materialized here. A schedule with no logs yields an empty list,
                // not null.
                return (from l in schedulingLogs select l).OrderBy(e => e.SchedulingID).ToList();
            }
            catch (Exception ex)
            {
                // The error is stored with its message and stack trace before being rethrown, so
                // callers still get the exception after it has been recorded.
                var errorLog = new ErrorLogHandling();
                errorLog.SaveError(string.Empty, "System",
                    "EventSchedulingLogRepository/GetSchedulingLogBySchedulingID",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Scheduling Log By Scheduling ID");
                throw ex;
            }
        }

        /// <summary>
        ///     add new scheduling log
        /// </summary>
        /// <param name="eventSchedulingLogModel">EventSchedulingLogModel</param>
        /// <returns>Integer</returns>
        public int AddNewSchedulingLog(EventSchedulingLogModel eventSchedulingLogModel)
        {
            try
            {
                var evenSchedulingLog = new EventSchedulingLog();
                evenSchedulingLog.SchedulingID = eventSchedulingLogModel.SchedulingID;
                evenSchedulingLog.IsSuccess = eventSchedulingLogModel.IsSuccess;
                // The log date always comes from the local server clock at insert time, and any
                // date in the model is ignored. checkSchedulingIsExist compares against this
                // value, so its window must be given in the same local time.
                evenSchedulingLog.SchedulingLogDate = DateTime.Now;
                evenSchedulingLog.SchedulingLogID = eventSchedulingLogModel.SchedulingLogID;
                AddNew(evenSchedulingLog);
                // The ID is read back from the entity after AddNew, so the caller gets whatever
                // value the entity holds once it has been added.
                return evenSchedulingLog.SchedulingLogID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException exception)
            {
                string errorMessages = string.Empty;

                foreach (var eve in exception.EntityValidationErrors)
                {
                    // errorMessages is reassigned for each failing entity, not appended to. If two
                    // entities fail, only the second entity's header and property errors reach the
                    // log.
                    errorMessages = string.Format(
                        "Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine +
                                        string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                            ve.PropertyName,
                                            ve.ErrorMessage);
                    }
                }

                var errorLog = new ErrorLogHandling();
                errorLog.SaveError(string.Empty, "System", "EventSchedulingLogRepository/AddNewSchedulingLog",
                    exception.StackTrace.ToString(), exception.Message.ToString(), errorMessages);
                // Returning 0 instead of throwing means callers must treat 0 as a failed insert.
                return 0;
            }
            catch (Exception ex)
            {
                var errorLog = new ErrorLogHandling();
                errorLog.SaveError(string.Empty, "System",
                    "EventSchedulingLogRepository/AddNewSchedulingLog",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Scheduling Log");
                throw ex;
            }
        }

        /// <summary>
        ///     Check whether scheduling is already exist or not
        /// </summary>
        /// <param name="schedulingId">Integer</param>
        /// <param name="beforTime">DateTime</param>
        /// <param name="afterTime">DateTime</param>
        /// <returns>boolean</returns>
        public bool checkSchedulingIsExist(int schedulingId, DateTime beforTime, DateTime afterTime)
        {
            try
            {
                // The window is half-open, with beforTime inclusive and afterTime exclusive.
                // Example: with 10:00 to 10:30, a log at 10:00 counts and a log at 10:30 does not.
                // The result is true when at least one log for this schedule falls inside the
                // window.
                return GetifAny(es => es.SchedulingID == schedulingId && (es.SchedulingLogDate >= beforTime && es.SchedulingLogDate < afterTime));
            }
            catch (Exception ex)
            {
                var errorLog = new ErrorLogHandling();
                errorLog.SaveError(string.Empty, "System",
                    "EventSchedulingLogRepository/checkSchedulingIsExist",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at check Scheduling Log Is Exist Or Not");
                throw ex;
            }
        }

        #endregion
    }
}
