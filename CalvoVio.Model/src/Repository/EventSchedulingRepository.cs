/*
 * Reads and writes event scheduling rows through the Entity Framework context and the inherited
 * repository helpers, and maps each row to an EventSchedulingModel for callers. Reads project
 * columns straight into models, while writes copy model fields onto entities before handing them
 * to AddNew, Update or Delete. Every method catches exceptions, records them with ErrorLogHandling
 * under a "EventSchedulingRepository/MethodName" key, and then rethrows. The exception is
 * validation failures in add and update, which are logged and reported through the return value (0
 * or false) instead.
 */
using CalvoVio.DAL;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using CalvoVio.DAL.Entity;

namespace CalvoVio.Model.Repository
{
    public class EventSchedulingRepository : BaseRepository<EventScheduling, CalvoVioDBContext>, IEventSchedulingRepository
    {
        /// <summary>
        /// Returns the single schedule with the given ID, or null when no row matches, because
        /// FirstOrDefault yields null on an empty result. ReportName is not filled here, unlike in
        /// GetAllScheduling.
        /// </summary>
        public EventSchedulingModel GetSchedulingBySchedulingID(int schedulingId)
        {
            try
            {
                // The projection into EventSchedulingModel is part of the query, so only the
                // listed columns are read and no tracked entity is returned.
                var result = (from log in dataContext.EventSchedulings
                              where log.SchedulingID == schedulingId
                              select new EventSchedulingModel
                              {
                                  SchedulingID = log.SchedulingID,
                                  SchedulingName = log.SchedulingName,
                                  SchedulingTime = log.SchedulingTime,
                                  ReportID = log.ReportID,
                                  UNCPath = log.UNCPath,
                                  CreatedUser = log.CreatedUser,
                                  UpdatedUser = log.UpdatedUser,
                                  CreatedAt = log.CreatedAt,
                                  UpdatedAt = log.UpdatedAt,
                                  IsActive = log.IsActive
                              }).FirstOrDefault();
                return result;
            }
            catch (Exception ex)
            {
                // The same logging pattern repeats in every catch block: the method path, stack
                // trace and message go to SaveError with a short summary, then the exception is
                // thrown again so the caller still sees the failure.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "EventSchedulingRepository/GetSchedulingBySchedulingID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Scheduling By Scheduling ID");
                throw ex;
            }
        }

        /// <summary>
        /// Returns every schedule, active or not, sorted by SchedulingName, with each model's
        /// ReportName looked up from the Reports table.
        /// </summary>
        public IList<EventSchedulingModel> GetAllScheduling()
        {
            try
            {
                var allScheduling = (from log in dataContext.EventSchedulings
                                     select new EventSchedulingModel
                                     {
                                         SchedulingID = log.SchedulingID,
                                         SchedulingName = log.SchedulingName,
                                         SchedulingTime = log.SchedulingTime,
                                         ReportID = log.ReportID,
                                         ReportName = (from r in dataContext.Reports where r.RelationID == log.ReportID select r.ReportName).FirstOrDefault(),
                                         UNCPath = log.UNCPath,
                                         CreatedUser = log.CreatedUser,
                                         UpdatedUser = log.UpdatedUser,
                                         CreatedAt = log.CreatedAt,
                                         UpdatedAt = log.UpdatedAt,
                                         IsActive = log.IsActive
                                     }).OrderBy(es => es.SchedulingName).ToList();
                return allScheduling;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "EventSchedulingRepository/GetAllScheduling", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Scheduling");
                throw ex;
            }
        }

        /// <summary>
        /// Builds a new entity from the model and passes it to AddNew, returning the entity's
        /// SchedulingID as it stands after that call. A validation failure is logged and returns 0,
        /// so callers must treat 0 as "not added"; any other exception is rethrown.
        /// </summary>
        public int AddNewScheduling(EventSchedulingModel eventSchedulingModel)
        {
            try
            {
                EventScheduling newScheduling = new EventScheduling();
                newScheduling.SchedulingID = eventSchedulingModel.SchedulingID;
                newScheduling.SchedulingName = eventSchedulingModel.SchedulingName;
                newScheduling.ReportID = eventSchedulingModel.ReportID;
                newScheduling.UNCPath = eventSchedulingModel.UNCPath;
                newScheduling.SchedulingTime = eventSchedulingModel.SchedulingTime;
                newScheduling.CreatedUser = eventSchedulingModel.CreatedUser;
                newScheduling.UpdatedUser = eventSchedulingModel.UpdatedUser;
                newScheduling.IsActive = eventSchedulingModel.IsActive;
                // CreatedAt always comes from the local clock, whatever the model holds, and
                // UpdatedAt is not set on insert.
                newScheduling.CreatedAt = DateTime.Now;
                this.AddNew(newScheduling);
                return newScheduling.SchedulingID;
            }
            catch (DbEntityValidationException dbEx)
            {
                // The logged text names the entity type and its state, then adds one "- Property,
                // Error" line per failed property.
                string errormsg = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errormsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errormsg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "EventSchedulingRepository/AddNewScheduling", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errormsg);
                // Returning 0 instead of throwing lets callers detect a rejected insert without
                // handling DbEntityValidationException themselves.
                return 0;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "EventSchedulingRepository/AddNewScheduling", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Scheduling");
                throw ex;
            }
        }

        /// <summary>
        /// Loads the stored row by SchedulingID, overwrites its fields from the model and passes it
        /// to Update. Returns true on success and false on a validation failure. If no row has that
        /// ID, FirstOrDefault gives null and the next assignment throws, which the general catch
        /// logs and rethrows.
        /// </summary>
        public bool UpdateScheduling(EventSchedulingModel eventSchedulingModel)
        {
            try
            {
                EventScheduling updateScheduleOldData = dataContext.EventSchedulings.Where(scheduleobj => scheduleobj.SchedulingID == eventSchedulingModel.SchedulingID).FirstOrDefault();
                updateScheduleOldData.SchedulingID = eventSchedulingModel.SchedulingID;
                updateScheduleOldData.SchedulingName = eventSchedulingModel.SchedulingName;
                updateScheduleOldData.ReportID = eventSchedulingModel.ReportID;
                updateScheduleOldData.UNCPath = eventSchedulingModel.UNCPath;
                updateScheduleOldData.SchedulingTime = eventSchedulingModel.SchedulingTime;
                // CreatedUser and CreatedAt are copied from the model too, so callers must send
                // back the original creation values or these columns will be overwritten.
                updateScheduleOldData.CreatedUser = eventSchedulingModel.CreatedUser;
                updateScheduleOldData.UpdatedUser = eventSchedulingModel.UpdatedUser;
                updateScheduleOldData.CreatedAt = eventSchedulingModel.CreatedAt;
                updateScheduleOldData.IsActive = eventSchedulingModel.IsActive;
                // UpdatedAt is stamped with the local time on each update, ignoring any value in
                // the model.
                updateScheduleOldData.UpdatedAt = DateTime.Now;
                this.Update(updateScheduleOldData);
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                string errormsg = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errormsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errormsg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "EventSchedulingRepository/UpdateScheduling", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errormsg);
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "EventSchedulingRepository/UpdateScheduling", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Scheduling");
                throw ex;
            }
        }

        /// <summary>
        /// Deleting an ID that has no row does nothing and still returns true. A false result is
        /// never returned; failures surface only as exceptions.
        /// </summary>
        public bool DeleteScheduling(int schedulingId)
        {
            try
            {
                EventScheduling deleteScheduling = this.GetBy(wf => wf.SchedulingID == schedulingId);
                if (deleteScheduling != null)
                {
                    this.Delete(deleteScheduling);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "EventSchedulingRepository/DeleteScheduling", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Scheduling");
                throw ex;
            }
        }

        /// <summary>
        /// Checks whether another schedule already uses this name, leaving out the row with the
        /// given ID so a record being edited does not clash with its own name. Example: with rows
        /// (1, "Daily") and (2, "Weekly"), the call (1, "Daily") returns false and (2, "Daily")
        /// returns true. For a new record, passing an ID that no row holds makes every row count.
        /// </summary>
        public bool IsSchedulingNameExists(int schedulingId, string schedulingName)
        {
            try
            {
                var IsSchedulingNameExistsOrNot = this.GetifAny(r => r.SchedulingID != schedulingId && r.SchedulingName == schedulingName);
                return IsSchedulingNameExistsOrNot;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "EventSchedulingRepository/IsSchedulingNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Scheduling Name Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Runs the GetAllEventScheduling stored procedure with the two time strings and returns
        /// the active schedules it yields, sorted by name. ReportName is left unset.
        /// </summary>
        public IList<EventSchedulingModel> GetAllEventScheduling(string beforeTime, string afterTime)
        {
            try
            {
                // The values are bound positionally, so beforeTime becomes @p0 and afterTime
                // becomes @p1; swapping them changes which argument the procedure receives.
                var sqlParams = new object[] { beforeTime, afterTime };
                var schedulingDetails = this.dataContext.EventSchedulings.SqlQuery("GetAllEventScheduling @p0,@p1", sqlParams);
                // SqlQuery returns entities that are then filtered by IsActive, projected and
                // sorted in memory with LINQ to Objects. Every row the procedure returns is loaded
                // first, and only active ones are kept.
                var allScheduling = schedulingDetails.Where(schedule => schedule.IsActive).Select(schedule => new EventSchedulingModel
                {
                    CreatedAt = schedule.CreatedAt,
                    CreatedUser = schedule.CreatedUser,
                    SchedulingID = schedule.SchedulingID,
                    SchedulingName = schedule.SchedulingName,
                    SchedulingTime = schedule.SchedulingTime,
                    IsActive = schedule.IsActive,
                    UpdatedAt = schedule.UpdatedAt,
                    UpdatedUser = schedule.UpdatedUser,
                    UNCPath = schedule.UNCPath,
                    ReportID = schedule.ReportID
                }).OrderBy(s => s.SchedulingName).ToList();
                return allScheduling;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "EventSchedulingRepository/GetAllEventScheduling", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Event Scheduling");
                throw ex;
            }
        }
    }
}
