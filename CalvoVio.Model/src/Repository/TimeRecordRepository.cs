/*
 * Reads, writes and validates time bookings through an Entity Framework context inherited from
 * BaseRepository. The write methods take a TimeRecordModel and parse its day-month-year booking
 * text. They fill a TimeRecord entity, taking its relation, and when needed its cover type, from
 * the booked project, and pass it to AddNew or Update. UpdateTimeRecord falls back to
 * AddNewTimeRecord when no row has the given ID. The validation helpers and most queries work on
 * the current session user's rows through SessionHelper.UserID. GetAllTimeRecordByBookingStartDate
 * builds per-day totals on top of GetAllTimeRecordByBookingDate. Failures are logged through
 * ErrorLogHandling; entity validation failures on writes become 0 or false instead of an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Globalization;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;


namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for TimeRecord rows in CalvoVioDBContext; dataContext, AddNew, Update and Delete
    /// come from BaseRepository, so how and when changes reach the database is decided there.
    /// </summary>
    public class TimeRecordRepository : BaseRepository<TimeRecord, CalvoVioDBContext>, ITimeRecordRepository
    {

        #region [TimeRecord]

        #region Get All Time Record By Time Record ID
        /// <summary>
        /// Get All Time Record By Time Record ID
        /// </summary>
        public TimeRecordModel GetTimeRecordByTimeRecordID(int timerecordId)
        {
            try
            {
                // Projects the single row with this ID into a model; CoverTypeName is looked up
                // from CoverTypes inside the same query and is null when no cover type matches,
                // and the whole result is null when no row has the ID.
                var list = dataContext.TimeRecords.Where(timerecord => timerecord.TimeRecordID == timerecordId).Select(timerecord => new TimeRecordModel
                {                   
                    TimeRecordID = timerecord.TimeRecordID,
                    BookingDate = timerecord.BookingDate,
                    FromTime = timerecord.FromTime,
                    ToTime = timerecord.ToTime,
                    ProjectID = timerecord.ProjectID,
                    ProjectPhaseID = timerecord.ProjectPhaseID,
                    RelationID = timerecord.RelationID,
                    TimeRecordActivityID = timerecord.TimeRecordActivityID,
                    Description = timerecord.Description,
                    CreatedUser = timerecord.CreatedUser,
                    UpdatedUser = timerecord.UpdatedUser,
                    CreatedAt = timerecord.CreatedAt,
                    UpdatedAt = timerecord.UpdatedAt,
                    IssueID = timerecord.IssueID,
                    CoverTypeID = timerecord.CoverTypeID,
                    CoverTypeName = dataContext.CoverTypes.Where(ct => ct.CoverTypeID == timerecord.CoverTypeID).Select(c => c.CoverTypeName).FirstOrDefault(),
                    ApprovedByEmployee = timerecord.ApprovedByEmployee,
                    ApprovedByManager = timerecord.ApprovedByManager
                }).FirstOrDefault();
                return list;
            }
            catch (Exception ex)
            {
                var objErr = new ErrorLogHandling();
                // Records the stack trace and message under this method's name before the
                // exception goes back to the caller.
                objErr.SaveError("", "System", "TimeRecordRepository/GetTimeRecordByTimeRecordID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Time Record By Time Record ID");
                throw ex;
            }
        }
        #endregion
        #region Add New Time Record
        /// <summary>
        /// Add New Time Record
        /// </summary>
        public int AddNewTimeRecord(TimeRecordModel timerecordModel)
        {
            try
            {
                // The booking date arrives as text with three dash-separated parts. It is first
                // read exactly as day-month-year with the invariant culture, so parts 25, 03 and a
                // four-digit year give the 25th of March. If that fails, DateTime.Parse reads it
                // under the current culture. If Parse throws, the catch swaps the first two parts
                // and parses again. Text with fewer than three parts throws in both attempts, and
                // the exception leaves the method. An empty string keeps whatever BookingDate the
                // model already holds.
                if (!String.IsNullOrEmpty(timerecordModel.stringBookingDate))
                {
                    try
                    {
                        #region [For Date Format]
                        var date = timerecordModel.stringBookingDate.Split('-');
                        var newdate = date[0] + "-" + date[1] + "-" + date[2];
                        timerecordModel.BookingDate = DateTime.TryParseExact(newdate, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(newdate);
                        #endregion
                    }
                    catch
                    {
                        #region [For Date Format]
                        var date = timerecordModel.stringBookingDate.Split('-');
                        var newdate = date[1] + "-" + date[0] + "-" + date[2];
                        timerecordModel.BookingDate = DateTime.Parse(newdate);
                        #endregion
                    }
                }
                // A fresh entity is filled field by field from the model; UserID, CreatedUser and
                // UpdatedUser are taken from the model as given, not from the session.
                var timerecordObj = new TimeRecord();
                timerecordObj.TimeRecordID = timerecordModel.TimeRecordID;
                timerecordObj.BookingDate = timerecordModel.BookingDate;
                timerecordObj.FromTime = timerecordModel.FromTime;
                timerecordObj.ToTime = timerecordModel.ToTime;
                timerecordObj.ProjectID = timerecordModel.ProjectID;
                timerecordObj.ProjectPhaseID = timerecordModel.ProjectPhaseID;
                // An IssueID of 0 is treated the same as no issue and stored as null, so 0 never
                // reaches the database as an issue reference.
                if (timerecordModel.IssueID == null || timerecordModel.IssueID == 0)
                {
                    timerecordObj.IssueID = null;
                }
                else
                {
                    timerecordObj.IssueID = timerecordModel.IssueID;
                }
                if (timerecordModel.IssueID != null || timerecordModel.IssueID != 0)
                {
                    timerecordObj.ActualHours = timerecordModel.ToTime - timerecordModel.FromTime;
                }
                // A cover type of 0 means "use the project's": the project's CoverTypeID is
                // copied, or the default value when no project has this ProjectID.
                if (timerecordModel.CoverTypeID == 0)
                {
                    timerecordObj.CoverTypeID = dataContext.Projects.Where(c => c.ProjectID == timerecordModel.ProjectID).Select(c => c.CoverTypeID).FirstOrDefault();
                }
                else
                {
                    timerecordObj.CoverTypeID = timerecordModel.CoverTypeID; ;
                }
                // RelationID always comes from the booked project, so any RelationID set on the
                // model is ignored on insert.
                timerecordObj.RelationID = dataContext.Projects.Where(c => c.ProjectID == timerecordModel.ProjectID).Select(c => c.RelationID).FirstOrDefault();
                timerecordObj.TimeRecordActivityID = timerecordModel.TimeRecordActivityID;
                timerecordObj.UserID = timerecordModel.UserID;
                timerecordObj.Description = timerecordModel.Description;
                timerecordObj.CreatedUser = timerecordModel.CreatedUser;
                timerecordObj.UpdatedUser = timerecordModel.UpdatedUser;
                // New bookings always start with both approval flags cleared; only later approval
                // updates set them.
                timerecordObj.ApprovedByManager = false;
                timerecordObj.ApprovedByEmployee = false;
                // CreatedAt uses the server's local clock, not a value from the model.
                timerecordObj.CreatedAt = DateTime.Now;
                AddNew(timerecordObj);
                // Returns the entity's TimeRecordID as it stands after AddNew; callers treat 0 as
                // failure, which is also what the validation catch below returns.
                return (timerecordObj.TimeRecordID);
            }
            catch (DbEntityValidationException exe)
            {
                // Builds readable text from the validation errors: a header naming the entity type
                // and state, then one line per failing property with its message. It is logged
                // with the stack trace, and 0 is returned instead of throwing.
                string getvalidationError = String.Empty;
                foreach (var eve in exe.EntityValidationErrors)
                {
                    getvalidationError = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        getvalidationError += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "TimeRecordRepository/AddNewTimeRecord", exe.StackTrace.ToString(), exe.Message.ToString(), getvalidationError);
                return 0;
            }
            catch (Exception ex)
            {
                // Any other exception is passed on unchanged and is not logged here.
                throw ex;
            }
        }
        #endregion
        #region Update Time Record
        /// <summary>
        /// Update Time Record
        /// </summary>
        public int UpdateTimeRecord(TimeRecordModel timerecordModel)
        {
            try
            {
                // Same three-part date parsing as AddNewTimeRecord; the parsed value is written
                // back into the model, so the fallback add below sees the date already set.
                if (!String.IsNullOrEmpty(timerecordModel.stringBookingDate))
                {
                    try
                    {
                        #region [For Date Format]
                        var date = timerecordModel.stringBookingDate.Split('-');
                        var newdate = date[0] + "-" + date[1] + "-" + date[2];
                        timerecordModel.BookingDate = DateTime.TryParseExact(newdate, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(newdate);
                        #endregion
                    }
                    catch
                    {
                        #region [For Date Format]
                        var date = timerecordModel.stringBookingDate.Split('-');
                        var newdate = date[1] + "-" + date[0] + "-" + date[2];
                        timerecordModel.BookingDate = DateTime.Parse(newdate);
                        #endregion
                    }
                }
                // Loads the stored row by the model's ID; found rows are edited in place, and a
                // missing ID leads to an insert instead.
                var timerecordObj = dataContext.TimeRecords.Where(timerecordobj => timerecordobj.TimeRecordID == timerecordModel.TimeRecordID).FirstOrDefault();
                if (timerecordObj != null)
                {
                    timerecordObj.TimeRecordID = timerecordModel.TimeRecordID;
                    timerecordObj.IssueID = timerecordModel.IssueID;
                    timerecordObj.BookingDate = timerecordModel.BookingDate;
                    timerecordObj.FromTime = timerecordModel.FromTime;
                    timerecordObj.ToTime = timerecordModel.ToTime;
                    timerecordObj.ProjectID = timerecordModel.ProjectID;
                    timerecordObj.ProjectPhaseID = timerecordModel.ProjectPhaseID;
                    // As on insert, an IssueID of 0 is stored as null.
                    if (timerecordModel.IssueID == null || timerecordModel.IssueID == 0)
                    {
                        timerecordObj.IssueID = null;
                    }
                    else
                    {
                        timerecordObj.IssueID = timerecordModel.IssueID;
                    }
                    if (timerecordModel.IssueID != null || timerecordModel.IssueID != 0)
                    {
                        timerecordObj.ActualHours = timerecordModel.ToTime - timerecordModel.FromTime;
                    }
                    // Cover type 0 again means "copy from the project", and RelationID is again
                    // always re-read from the project. Changing the project of a booking therefore
                    // also changes its relation.
                    if (timerecordModel.CoverTypeID == 0)
                    {
                        timerecordObj.CoverTypeID = dataContext.Projects.Where(c => c.ProjectID == timerecordModel.ProjectID).Select(c => c.CoverTypeID).FirstOrDefault();
                    }
                    else
                    {
                        timerecordObj.CoverTypeID = timerecordModel.CoverTypeID;
                    }
                    timerecordObj.RelationID = dataContext.Projects.Where(c => c.ProjectID == timerecordModel.ProjectID).Select(c => c.RelationID).FirstOrDefault();
                    timerecordObj.TimeRecordActivityID = timerecordModel.TimeRecordActivityID;
                    timerecordObj.UserID = timerecordModel.UserID;
                    timerecordObj.Description = timerecordModel.Description;
                    // Only the updater and UpdatedAt are stamped; CreatedUser, CreatedAt and both
                    // approval flags keep their stored values.
                    timerecordObj.UpdatedUser = timerecordModel.UpdatedUser;
                    timerecordObj.UpdatedAt = DateTime.Now;
                    Update(timerecordObj);
                    return (timerecordObj.TimeRecordID);
                }
                else
                {
                    // When no row has this ID, the model is inserted as a new booking and the
                    // insert's result, the new ID or 0, is returned.
                    var val = AddNewTimeRecord(timerecordModel);
                    return val;
                }

            }
            catch (DbEntityValidationException exe)
            {
                // Same validation-error text and logging as on insert; 0 tells the caller the
                // update did not go through.
                string getvalidationError = String.Empty;
                foreach (var eve in exe.EntityValidationErrors)
                {
                    getvalidationError = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        getvalidationError += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "TimeRecordRepository/UpdateTimeRecord", exe.StackTrace.ToString(), exe.Message.ToString(), getvalidationError);
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #region Get All Time Record By User ID
        /// <summary>
        /// Get All Time Record By User ID
        /// </summary>
        public IList<TimeRecordModel> GetAllTimeRecordByUserID()
        {
            try
            {
                // Filters by the logged-in user from the session rather than by a parameter, and
                // sorts newest booking date first. IssueID and cover type fields are not filled in
                // these models.
                var list = dataContext.TimeRecords.Where(timerecord => timerecord.UserID == SessionHelper.UserID).Select(timerecord => new TimeRecordModel
                {
                    TimeRecordID = timerecord.TimeRecordID,
                    BookingDate = timerecord.BookingDate,
                    FromTime = timerecord.FromTime,
                    ToTime = timerecord.ToTime,
                    ProjectID = timerecord.ProjectID,
                    ProjectPhaseID = timerecord.ProjectPhaseID,
                    RelationID = timerecord.RelationID,
                    TimeRecordActivityID = timerecord.TimeRecordActivityID,
                    Description = timerecord.Description,
                    CreatedUser = timerecord.CreatedUser,
                    UpdatedUser = timerecord.UpdatedUser,
                    CreatedAt = timerecord.CreatedAt,
                    UpdatedAt = timerecord.UpdatedAt,
                    ApprovedByManager = timerecord.ApprovedByManager,
                    ApprovedByEmployee = timerecord.ApprovedByEmployee
                }).OrderByDescending(tr => tr.BookingDate).ToList();
                return list;
            }
            catch (Exception ex)
            {
                var objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "TimeRecordRepository/GetAllTimeRecordByUserID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Time Record By UserID");
                throw ex;
            }
        }
        #endregion


        #region Check Is Add Work Time Exists Or Not
        /// <summary>
        /// Check Is Add Work Time Exists Or Not
        /// </summary>
        public string IsAddWorkTimeExists(int timerecordID, string bookingDate, TimeSpan fromTime, TimeSpan toTime)
        {
            try
            {
                // Returns an empty string when the booking may be saved, otherwise a message
                // naming the time to correct. An empty date leaves DateTime's default value, so
                // only rows on that default day would be compared.
                DateTime newBookingDate = new DateTime();
                if (!String.IsNullOrEmpty(bookingDate))
                {
                    try
                    {
                        #region [For Date Format]
                        var date = bookingDate.Split('-');
                        var newdate = date[0] + "-" + date[1] + "-" + date[2];
                        newBookingDate = DateTime.TryParseExact(newdate, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(newdate);
                        #endregion
                    }
                    catch
                    {
                        #region [For Date Format]
                        var date = bookingDate.Split('-');
                        var newdate = date[1] + "-" + date[0] + "-" + date[2];
                        newBookingDate = DateTime.Parse(newdate);
                        #endregion
                    }
                }
                string IsRecordExits = "";
                // A start after the end is rejected before any query; equal start and end times
                // pass this check.
                if (fromTime > toTime)
                    return IsRecordExits = "To Time must be greater than from time";

                // Compares day, month and year separately so the time part of stored dates is
                // ignored. It leaves out the record with timerecordID, so editing a booking does
                // not collide with its own stored times. Only the session user's bookings are
                // considered.
                var list = dataContext.TimeRecords.Where(x => x.BookingDate.Value.Day == newBookingDate.Day && x.BookingDate.Value.Month == newBookingDate.Month && x.BookingDate.Value.Year == newBookingDate.Year && x.TimeRecordID != timerecordID && x.UserID == SessionHelper.UserID).OrderByDescending(tr => tr.BookingDate).ToList();

                // Each existing booking of the day is checked in turn, and the first rule that
                // matches returns its message.
                if (list.Count > 0)
                {
                    foreach (var i in list)
                    {
                        if (fromTime > toTime)
                            return IsRecordExits = "to Time must be greater than from Time ";

                        // The new span starts before an existing one and runs past its start.
                        // Example: existing 10:00–12:00, new 09:00–11:00 or 09:00–13:00 both end
                        // here with the "to time" message.
                        if (fromTime < i.FromTime && toTime > i.FromTime)
                            return IsRecordExits = "please enter proper to time";

                        if (fromTime >= i.ToTime && toTime < i.ToTime)
                            return IsRecordExits = "please enter proper to time";

                        if (fromTime > i.FromTime && toTime < i.FromTime)
                            return IsRecordExits = "please enter proper to time";

                        if (fromTime < i.FromTime && toTime > i.FromTime)
                            return IsRecordExits = "please enter proper from time";

                        if (fromTime >= i.ToTime && toTime < i.ToTime)
                            return IsRecordExits = "please enter proper from time";

                        // Sharing a start time or an end time with an existing booking is rejected
                        // even when the spans would otherwise just touch.
                        if (fromTime == i.FromTime)
                            return IsRecordExits = "please enter proper from time";

                        if (toTime == i.ToTime)
                            return IsRecordExits = "please enter proper from time";

                        // The new start falls strictly inside an existing span. Example: existing
                        // 10:00–12:00, new 11:00 start or 10:30–11:30 is rejected. A new
                        // 12:00–13:00 passes every rule, so back-to-back bookings are allowed.
                        if (fromTime > i.FromTime && fromTime < i.ToTime)
                            return IsRecordExits = "please enter proper from time";

                        if (fromTime < i.FromTime && toTime > i.FromTime)
                            return IsRecordExits = "please enter proper from time";
                    }
                }
                else
                {
                    // No other bookings on that day means nothing can clash.
                    return IsRecordExits = "";
                }
                // Reached only when every existing booking passed all rules, so the value is still
                // empty.
                return IsRecordExits;
            }
            catch (Exception ex)
            {
                var objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "TimeRecordRepository/IsAddWorkTimeExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Add Work Time Exists Or Not");
                throw ex;
            }
        }

        #endregion

        #region Check Booking date is less than project start date Or Not
        /// <summary>
        /// Check Booking date is less than project start date
        /// </summary>
        public bool IsBookingDateLessThanProjectStartDate(int timerecordID, int projectID, string bookingDate)
        {
            // The project is loaded first; when no project has this ID, FirstOrDefault gives null
            // and reading ProjectStartDate throws. There is no try here, so that exception goes
            // straight to the caller.
            var getProjectStartDate = dataContext.Projects.Where(pp => pp.ProjectID == projectID).FirstOrDefault().ProjectStartDate;

            DateTime BookingDate;
            BookingDate = new DateTime();
            // Same three-part date parsing as the other methods; an empty string keeps DateTime's
            // default value, which is never later than a start date, so the method then returns
            // true.
            if (!String.IsNullOrEmpty(bookingDate))
            {
                try
                {
                    #region [For Date Format]
                    var date = bookingDate.Split('-');
                    var newdate = date[0] + "-" + date[1] + "-" + date[2];
                    BookingDate = DateTime.TryParseExact(newdate, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(newdate);
                    #endregion
                }
                catch
                {
                    #region [For Date Format]
                    var date = bookingDate.Split('-');
                    var newdate = date[1] + "-" + date[0] + "-" + date[2];
                    BookingDate = DateTime.Parse(newdate);
                    #endregion
                }
            }

            // True means the booking date is on or before the project start date: a booking on the
            // start day itself also returns true. Only a strictly later date returns false.
            if (BookingDate > getProjectStartDate)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        #endregion
        #region Check Booking Hours
        /// <summary>
        /// Check whether the hours booked on the day reach the daily limit
        /// </summary>
        public bool IsBookingHours(int timerecordID, string bookingDate, TimeSpan fromTime, TimeSpan toTime)
        {
            try
            {
                // Decides whether the session user has already booked 20 or more whole hours on
                // the given day; the date is parsed the same way as elsewhere.
                DateTime newBookingDate = new DateTime();
                if (!String.IsNullOrEmpty(bookingDate))
                {
                    try
                    {
                        #region [For Date Format]
                        var date = bookingDate.Split('-');
                        var newdate = date[0] + "-" + date[1] + "-" + date[2];
                        newBookingDate = DateTime.TryParseExact(newdate, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(newdate);
                        #endregion
                    }
                    catch
                    {
                        #region [For Date Format]
                        var date = bookingDate.Split('-');
                        var newdate = date[1] + "-" + date[0] + "-" + date[2];
                        newBookingDate = DateTime.Parse(newdate);
                        #endregion
                    }
                }
                // Loads only the start, end and project of each of the user's bookings on that
                // calendar day.
                var list = dataContext.TimeRecords.Where(tr => tr.BookingDate.Value.Day == newBookingDate.Day && tr.BookingDate.Value.Month == newBookingDate.Month && tr.BookingDate.Value.Year == newBookingDate.Year && tr.UserID == SessionHelper.UserID).Select(timerecord => new TimeRecordModel
                {
                    FromTime = timerecord.FromTime,
                    ToTime = timerecord.ToTime,
                    ProjectID = timerecord.ProjectID
                }).ToList();
                // Running sum of booking lengths; each model's TotalHours is set to the total so
                // far, so the last one holds the day's total. Example: 08:00–12:00 and 13:00–17:30
                // give 04:00 and then 08:30.
                TimeSpan totalHoursDay = TimeSpan.FromDays(0);
                foreach (var timrecord in list)
                {
                    timrecord.TotalHours = totalHoursDay + (timrecord.ToTime - timrecord.FromTime);
                    totalHoursDay = timrecord.TotalHours;
                }

                // The total is turned into text and the part before the first colon is read as
                // whole hours, so minutes are dropped. Example: 19:45:00 gives 19 and 20:30:00
                // gives 20.
                var days = Convert.ToString(totalHoursDay);
                var daysplit = days.Split(':');
                int totalday = Convert.ToInt32(daysplit[0]);

                // Under 20 whole hours means the day is not full yet; 20 or more returns true.
                if (totalday < 20)
                    return false;
                else
                    return true;

            }
            catch (Exception ex)
            {
                var objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "TimeRecordRepository/IsBookingHours", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Add Work Time Exists Or Not");
                throw ex;
            }
        }

        #endregion
        #region Get All Time Record By Booking Date
        /// <summary>
        ///Get All Time Record By Booking Date
        /// </summary>
        public IList<TimeRecordWithOtherDataModel> GetAllTimeRecordByBookingDate(DateTime bookingdate, DateTime bookingdateTo, string userid)
        {
            try
            {
                // Dates are sent to the stored procedure as month/day/year text; with the custom
                // format the slash is replaced by the current culture's date separator.
                string FirstDay = bookingdate.ToString("MM/dd/yyyy");
                string LastDay = bookingdateTo.ToString("MM/dd/yyyy");
                // A userid of "0" means "only the logged-in user"; any other value is read as a
                // comma-separated list of user IDs.
                if (Convert.ToString(userid) == "0")
                {
                    // Runs the stored procedure over the date range and then filters its rows by
                    // user in memory. TotalHours is the booking's end minus its start.
                    var timeRecord = dataContext.TimeRecordWithOtherDatas
               .SqlQuery("GetTimeRecordByBookingDate @p0,@p1", FirstDay, LastDay).Where(timerecord => timerecord.UserID == SessionHelper.UserID).Select(timerecord => new TimeRecordWithOtherDataModel
               {
                   TimeRecordID = timerecord.TimeRecordID,
                   UserID = timerecord.UserID,
                   DisplayName = timerecord.DisplayName,
                   ProjectName = timerecord.ProjectName,
                   ProjectPhaseName = timerecord.ProjectPhaseName,
                   BookingDate = timerecord.BookingDate,
                   FromTime = timerecord.FromTime,
                   ToTime = timerecord.ToTime,
                   TotalHours = timerecord.ToTime - timerecord.FromTime,
                   Description = timerecord.Description,
                   ActivityName = timerecord.ActivityName,
                   RelationName = timerecord.RelationName,
                   IssueID = timerecord.IssueID,
                   ApprovedByEmployee = timerecord.ApprovedByEmployee,
                   ApprovedByManager = timerecord.ApprovedByManager,                   
               }).ToList();
                    // For each booking, its item amounts are loaded in a separate query and summed
                    // into TotalOfItem. A booking without items gets 0; items of 12.50 and 7.50
                    // give 20.00.
                    foreach (var time in timeRecord)
                    {
                        var item = dataContext.TimeRecordItems.Where(sum => sum.TimeRecordID == time.TimeRecordID).Select(sum => new TimeRecordItemModel()
                        {
                           TimeRecordID = sum.TimeRecordID,
                           Amount = sum.Amount
                        }).ToList();

                        decimal sumOfAll = new decimal(0);
                        foreach (var itemList in item)
                        {
                            sumOfAll += itemList.Amount;
                        }
                        time.TotalOfItem = sumOfAll;
                    }                    
                    return timeRecord;
                }
                else
                {
                    // Each comma-separated part must parse as an int; surrounding spaces are
                    // accepted, but an empty part such as the one in "3,,5" throws.
                    string[] arrUserIDs = userid.Split(',');
                    List<int> UserIds = arrUserIDs.Select(n => int.Parse(n)).ToList();

                    // Same procedure call and model mapping as the single-user branch, but rows
                    // are kept when their UserID is in the parsed list.
                    var timeRecord = dataContext.TimeRecordWithOtherDatas
                 .SqlQuery("GetTimeRecordByBookingDate @p0,@p1", FirstDay, LastDay).Where(timerecord => UserIds.Contains(timerecord.UserID)).Select(timerecord => new TimeRecordWithOtherDataModel
                 {
                     TimeRecordID = timerecord.TimeRecordID,
                     UserID = timerecord.UserID,
                     DisplayName = timerecord.DisplayName,
                     ProjectName = timerecord.ProjectName,
                     ProjectPhaseName = timerecord.ProjectPhaseName,
                     BookingDate = timerecord.BookingDate,
                     FromTime = timerecord.FromTime,
                     ToTime = timerecord.ToTime,
                     TotalHours = timerecord.ToTime - timerecord.FromTime,
                     Description = timerecord.Description,
                     ActivityName = timerecord.ActivityName,
                     RelationName = timerecord.RelationName,
                     IssueID = timerecord.IssueID,
                     ApprovedByEmployee = timerecord.ApprovedByEmployee,
                     ApprovedByManager = timerecord.ApprovedByManager
                 }).ToList();

                    // Item amounts are summed per booking exactly as in the single-user branch.
                    foreach (var time in timeRecord)
                    {
                        var item = dataContext.TimeRecordItems.Where(sum => sum.TimeRecordID == time.TimeRecordID).Select(sum => new TimeRecordItemModel()
                        {
                            TimeRecordID = sum.TimeRecordID,
                            Amount = sum.Amount
                        }).ToList();

                        decimal sumOfAll = new decimal(0);
                        foreach (var itemList in item)
                        {
                            sumOfAll += itemList.Amount;
                        }
                        time.TotalOfItem = sumOfAll;
                    }                    
                    return timeRecord;
                }
            }
            catch (Exception ex)
            {
                var objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "TimeRecordRepository/GetAllTimeRecordByBookingDate", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Time Record By Booking Date");
                throw ex;
            }
        }
        #endregion
        #region Get All Time Record By Booking Start Date
        /// <summary>
        ///Get booked records and hours per open working day
        /// </summary>
        public IList<TimeRecordModel> GetAllTimeRecordByBookingStartDate(DateTime bookingdate, DateTime bookingdateTo, string userid)
        {
            try
            {                
                // Builds one row per open working day for the session user, counting bookings and
                // hours per day. It also keeps running totals across the days in range order.
                string FirstDay = bookingdate.ToString("MM/dd/yyyy");
                string LastDay = bookingdateTo.ToString("MM/dd/yyyy");

                // The procedure returns the user's open working days in the range. Each becomes a
                // model whose counts start at zero, and the booked figures are filled in below.
                var getListOfHosours = dataContext.GetOpenWorkingHoursByUsers.SqlQuery("GetAllOpenWorkingHoursByUserID @p0,@p1,@p2", FirstDay, LastDay, SessionHelper.UserID).Select(timerecord => new TimeRecordModel
                {
                    RecordsBooked = 0,
                    HoursBooked = TimeSpan.FromDays(0),
                    DayName = timerecord.DayName,
                    BookingDate = timerecord.BookingDate

                }).ToList();

                // Fetches the user's bookings in the same range; passing the ID as text goes
                // through the list branch with a single ID.
                var listoftimerecord = GetAllTimeRecordByBookingDate(bookingdate, bookingdateTo, Convert.ToString(SessionHelper.UserID));


                // Column totals carried from day to day, so each day's Total fields hold the sum
                // up to and including that day.
                decimal totalColumRecordsBooked = 0;
                decimal totalColumTotalHoursBooked = 0;

                // Without any bookings the days are returned with their zero counts untouched.
                if (listoftimerecord.Count > 0)
                {
                    foreach (var timerecord in getListOfHosours)
                    {
                        // Matches bookings to the working day by calendar date; a working day with
                        // a null BookingDate would throw here.
                        List<TimeRecordWithOtherDataModel> getRecordByDate = listoftimerecord.Where(c => c.BookingDate.Date == timerecord.BookingDate.Value).ToList();
                        // The cumulative count follows the days in the order the procedure
                        // returned them. Example: days with 2, 0 and 3 bookings get totals 2, 2
                        // and 5.
                        timerecord.RecordsBooked = (decimal)getRecordByDate.Count();
                        totalColumRecordsBooked += timerecord.RecordsBooked;
                        timerecord.TotalRecordsBooked = totalColumRecordsBooked;

                        // The day's booked time is the sum of end minus start over its bookings.
                        TimeSpan totalHours = TimeSpan.FromDays(0);
                        foreach (var timrecord in getRecordByDate)
                        {
                            totalHours += timrecord.ToTime - timrecord.FromTime;
                        }
                        timerecord.HoursBooked = totalHours;

                        decimal bookedHours = new decimal(0);
                        // The TimeSpan text has the form hh:mm:ss for totals under one day, so it
                        // is never empty.
                        var sDate = timerecord.HoursBooked.ToString();

                        if (!sDate.Equals(""))
                        {
                            // Hours are the text before the first colon. Starting at index 3 and
                            // taking as many characters as the colon's index (2) reads the two
                            // minute digits. Example: "07:30:00" gives hours "07" and minutes
                            // "30".
                            var hrs = sDate.Substring(0, sDate.IndexOf(":"));
                            var mts1 = sDate.Substring(3, sDate.IndexOf(":"));

                            // Only quarter hours are converted to a decimal fraction: 15, 30 and
                            // 45 minutes add 0.25, 0.50 and 0.75. Any other minute value adds
                            // nothing, so 07:20 counts as 7.
                            if (mts1 == "15") { bookedHours = Convert.ToDecimal(0.25); }
                            else if (mts1 == "30")
                            { bookedHours = Convert.ToDecimal(0.50); }
                            else if (mts1 == "45")
                            { bookedHours = Convert.ToDecimal(0.75); }
                            // The day's decimal hours are added to the running column total, and
                            // that total is added into the day's TotalHoursBooked. Example: 7:30
                            // then 8:00 give 7.5 and then 15.5.
                            totalColumTotalHoursBooked = totalColumTotalHoursBooked + Convert.ToDecimal(hrs) + bookedHours;
                            timerecord.TotalHoursBooked += totalColumTotalHoursBooked;
                        }

                        // The day's cumulative decimal hours are rewritten as hours and minutes.
                        // Only this day's field changes; the running decimal total used for the
                        // next day keeps its fraction.
                        var Total = Convert.ToString(timerecord.TotalHoursBooked);
                        if (Total != "0" && Total != "0.0" && Total != null)
                        {
                            decimal TotalMt = new decimal(0);
                            decimal minutes = new decimal(0);

                            // Decimal-to-text conversion follows the current culture, so the
                            // separator is a dot or a comma; the two branches below handle each
                            // one.
                            var totalTime = Convert.ToString(timerecord.TotalHoursBooked);

                            if (totalTime != "" && totalTime != "0" && totalTime != "0.0")
                            {
                                if (totalTime.Contains("."))
                                {
                                    try
                                    {
                                        var hrs = totalTime.Substring(0, totalTime.IndexOf("."));
                                        var mts = totalTime.Substring(totalTime.IndexOf(".") + 1);

                                        // The fraction text is mapped to minutes. 25 gives 15, 50
                                        // or 5 give 30 and 75 gives 45; the "5" form appears
                                        // because 7 plus 0.5 prints as "7.5". An unmatched
                                        // fraction leaves 0 minutes.
                                        if (mts == "25")
                                        { TotalMt = Convert.ToDecimal(15); }
                                        else if (mts == "50")
                                        { TotalMt = Convert.ToDecimal(30); }
                                        else if (mts == "5")
                                        { TotalMt = Convert.ToDecimal(30); }
                                        else if (mts == "75")
                                        { TotalMt = Convert.ToDecimal(45); }
                                        else if (mts == ".25")
                                        { TotalMt = Convert.ToDecimal(15); }
                                        else if (mts == ".50")
                                        { TotalMt = Convert.ToDecimal(30); }
                                        else if (mts == ".5")
                                        { TotalMt = Convert.ToDecimal(30); }
                                        else if (mts == ".75")
                                        { TotalMt = Convert.ToDecimal(45); }
                                        else if (mts == ",25")
                                        { TotalMt = Convert.ToDecimal(15); }
                                        else if (mts == ",50")
                                        { TotalMt = Convert.ToDecimal(30); }
                                        else if (mts == ",5")
                                        { TotalMt = Convert.ToDecimal(30); }
                                        else if (mts == ",75")
                                        { TotalMt = Convert.ToDecimal(45); }
                                        // Hours and minutes are joined with the separator and read
                                        // back as a decimal. Example: "15.5" becomes "15.30",
                                        // which is stored as 15.30, meaning 15 hours 30 minutes.
                                        var TotalHours = Convert.ToDecimal(hrs) + "." + TotalMt;

                                        timerecord.TotalHoursBooked = Convert.ToDecimal(TotalHours);
                                    }
                                    catch (Exception exe)
                                    {
                                        // A failure while splitting or re-reading the total is
                                        // logged under the working-hours name and passed on.
                                        var objErr = new ErrorLogHandling();
                                        objErr.SaveError("", "System", "TimeRecordRepository/GetAllOpenWorkingHoursByUserID", exe.StackTrace.ToString(), exe.Message.ToString(), "Error Geberating for Split data");
                                        throw exe;
                                    }
                                }
                                else if (totalTime.Contains(","))
                                {
                                    // Comma-separator version of the same conversion. Example:
                                    // "7,75" becomes "7,45", which is read back under the current
                                    // culture.
                                    var hrs = totalTime.Substring(0, totalTime.IndexOf(","));
                                    var mts = totalTime.Substring(totalTime.IndexOf(",") + 1);

                                    if (mts == "25")
                                    { TotalMt = Convert.ToDecimal(15); }
                                    else if (mts == "50")
                                    { TotalMt = Convert.ToDecimal(30); }
                                    else if (mts == "5")
                                    { TotalMt = Convert.ToDecimal(30); }
                                    else if (mts == "75")
                                    { TotalMt = Convert.ToDecimal(45); }
                                    else if (mts == ",25")
                                    { TotalMt = Convert.ToDecimal(15); }
                                    else if (mts == ",50")
                                    { TotalMt = Convert.ToDecimal(30); }
                                    else if (mts == ",5")
                                    { TotalMt = Convert.ToDecimal(30); }
                                    else if (mts == ",75")
                                    { TotalMt = Convert.ToDecimal(45); }
                                    var TotalHours = Convert.ToDecimal(hrs) + "," + TotalMt;

                                    timerecord.TotalHoursBooked = Convert.ToDecimal(TotalHours);
                                }
                            }
                        }
                    }
                }
                // Returns one row per open working day, with the booked count, booked time and
                // cumulative totals filled in as above.
                return getListOfHosours;
            }           
            catch (Exception ex)
            {
                var objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "TimeRecordRepository/GetAllOpenWorkingHoursByUserID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Open Working Hours By UserID");
                throw ex;
            }
        }
        #endregion

        #endregion
        #region Delete Time Record
        /// <summary>
        /// Delete Time Record
        /// </summary>
        public int DeleteTimeRecord(int id)
        {
            try
            {
                // Looks up the row first; an ID with no row leaves nothing to delete.
                TimeRecord objTimeRocord = dataContext.TimeRecords.Where(c => c.TimeRecordID == id).FirstOrDefault();
                if (objTimeRocord != null)
                {
                    Delete(objTimeRocord);
                }
                // Returns 1 whether or not a row was found, so 1 only means no exception occurred.
                return (1);
            }
            catch (Exception ex)
            {
                // Unlike the other methods, a failure here is logged and reported as 0 instead of
                // being rethrown.
                var objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "TimeRecordRepository/DeleteTimeRecord", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteTimeRecord");
                return 0;
            }
        }
        #endregion
        #region Get All Issue Time Record By Issue ID
        /// <summary>
        /// Get All Issue Time Record By Issue ID
        /// </summary>
        public IList<TimeRecordModel> GetAllIssueTimeRecordByIssueID(int issueId)
        {
            try
            {
                // Lists every booking linked to the issue, newest booking date first. CreatedBy is
                // the display name of the user whose ID is in CreatedUser, or null when no such
                // user exists.
                var list = dataContext.TimeRecords.Where(timerecord => timerecord.IssueID == issueId).Select(timerecord => new TimeRecordModel
                {
                    TimeRecordID = timerecord.TimeRecordID,
                    BookingDate = timerecord.BookingDate,
                    FromTime = timerecord.FromTime,
                    ToTime = timerecord.ToTime,
                    ProjectID = timerecord.ProjectID,
                    ProjectPhaseID = timerecord.ProjectPhaseID,
                    RelationID = timerecord.RelationID,
                    TimeRecordActivityID = timerecord.TimeRecordActivityID,
                    Description = timerecord.Description,
                    CreatedUser = timerecord.CreatedUser,
                    UpdatedUser = timerecord.UpdatedUser,
                    CreatedAt = timerecord.CreatedAt,
                    UpdatedAt = timerecord.UpdatedAt,
                    CreatedBy = dataContext.Users.Where(i => i.UserID == timerecord.CreatedUser).Select(i => i.DisplayName).FirstOrDefault(),
                    ApprovedByEmployee = timerecord.ApprovedByEmployee,
                    ApprovedByManager=timerecord.ApprovedByManager
                }).OrderByDescending(tr => tr.BookingDate).ToList();
                return list;
            }
            catch (Exception ex)
            {
                var objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "TimeRecordRepository/GetAllIssueTimeRecordByIssueID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Issue Time Record By Issue ID");
                throw ex;
            }
        }
        #endregion
        #region [TimeRecord Approved]
        /// <summary>
        /// Writes only the employee approval flag for each listed booking and stamps the session
        /// user and the current time as the updater; ApprovedByManager is left as stored.
        /// </summary>
        public bool UpdateTimeRecordByApproved(IList<TimeRecordModel> timerecordModel)
        {
            try
            {
                foreach (var record in timerecordModel)
                {

                    // Each booking is loaded by its ID; an ID with no row makes the next line
                    // throw, and the general catch below logs and rethrows that exception.
                    var timerecordObj = dataContext.TimeRecords.Where(timerecordobj => timerecordobj.TimeRecordID == record.TimeRecordID).FirstOrDefault();
                    timerecordObj.TimeRecordID = record.TimeRecordID;
                    timerecordObj.ApprovedByEmployee = record.ApprovedByEmployee;
                    timerecordObj.UpdatedUser = SessionHelper.UserID;
                    timerecordObj.UpdatedAt = DateTime.Now;
                    Update(timerecordObj);
                }
                // Returns true after every listed booking has been passed to Update; an empty list
                // also returns true.
                return true;
            }
            catch (DbEntityValidationException exe)
            {
                // Validation errors are turned into readable text and logged as in the other write
                // methods, and false tells the caller the approval did not go through.
                string getvalidationError = String.Empty;
                foreach (var eve in exe.EntityValidationErrors)
                {
                    getvalidationError = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        getvalidationError += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "TimeRecordRepository/UpdateTimeRecordByApproved", exe.StackTrace.ToString(), exe.Message.ToString(), getvalidationError);
                return false;
            }
            catch (Exception ex)
            {
                var objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "TimeRecordRepository/UpdateTimeRecordByApproved", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Time Record By Approved");
                throw ex;
            }
        }
        #endregion
    }
}
