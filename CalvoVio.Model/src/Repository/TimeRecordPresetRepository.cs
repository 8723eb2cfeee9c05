/*
 * Reads, creates, updates, names and deletes time record presets through the database context
 * inherited from BaseRepository, mapping between TimeRecordPreset entities and TimeRecordModel
 * objects. Add, update and both booking checks turn a dash-separated booking date string into a
 * DateTime in the same way: first an exact day-month-year parse, then a current-culture parse,
 * then a retry with the first two parts swapped. Add and update take the relation from the
 * preset's project, and also the cover type when the model gives 0. The per-day checks and the
 * list read only look at rows of SessionHelper.UserID. A preset is listed only once it has a name,
 * and only UpdateTimeRecordPresetName sets that name.
 */
namespace CalvoVio.Model.Repository
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.ErrorHanddling;
    using CalvoVio.Model.DTO;
    using CalvoVio.Model.Helper;
    using CalvoVio.Model.Repository.Interface;

    using Newtonsoft.Json;
    using System.Data;
    using System.Linq.Expressions;

    /// <summary>
    /// TimeRecordPreset Repository initiate Linq-to-Sql communition with Database
    /// </summary>
    public class TimeRecordPresetRepository : BaseRepository<TimeRecordPreset, CalvoVioDBContext>, ITimeRecordPresetRepository
    {
        /// <summary>
        /// Looks up one preset by its key for any user and projects it into a TimeRecordModel that
        /// includes the Name. FirstOrDefault yields null when no row has that ID, so callers must
        /// check for null before using the result.
        /// </summary>
        public TimeRecordModel GetTimeRecordPresetByTimeRecordPresetID(int timerecordpresetId)
        {
            try
            {
                var time = (from timerecordpreset in dataContext.TimeRecordPresets
                            where timerecordpreset.TimeRecordPresetID == timerecordpresetId
                            select new TimeRecordModel()
                            {
                                TimeRecordPresetID = timerecordpreset.TimeRecordPresetID,
                                Name = timerecordpreset.Name,
                                BookingDate = timerecordpreset.BookingDate,
                                FromTime = timerecordpreset.FromTime,
                                ToTime = timerecordpreset.ToTime,
                                ProjectID = timerecordpreset.ProjectID,
                                ProjectPhaseID = timerecordpreset.ProjectPhaseID,
                                RelationID = timerecordpreset.RelationID,
                                TimeRecordActivityID = timerecordpreset.TimeRecordActivityID,
                                Description = timerecordpreset.Description,
                                CreatedUser = timerecordpreset.CreatedUser,
                                UpdatedUser = timerecordpreset.UpdatedUser,
                                CreatedAt = timerecordpreset.CreatedAt,
                                UpdatedAt = timerecordpreset.UpdatedAt,
                                CoverTypeID = timerecordpreset.CoverTypeID
                            }).FirstOrDefault();
                return time;
            }
            catch (Exception ex)
            {
                // The exception's stack trace and message are written to the error log before the
                // exception is thrown on, so the caller still sees the failure.
                var log = new ErrorLogHandling();
                log.SaveError(string.Empty, "System", "TimeRecordPresetRepository/GetTimeRecordPresetByTimeRecordPresetID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get TimeRecord Preset By TimeRecord Preset ID");

                throw ex;
            }
        }

        /// <summary>
        /// Method to add new time record
        /// </summary>
        /// <param name="timerecordpresetModel">insert timerecord details</param>
        /// <returns>TimeRecord ID</returns>
        public int AddNewTimeRecordPreset(TimeRecordModel timerecordpresetModel)
        {
            try
            {
                // An empty or null string leaves the model's existing BookingDate as it is.
                // Otherwise the string is split on '-' and only its first three parts are
                // rejoined, so any further segments are dropped.
                if (!string.IsNullOrEmpty(timerecordpresetModel.stringBookingDate))
                {
                    try
                    {
                        string[] strDate = timerecordpresetModel.stringBookingDate.Split('-');
                        string resultDate = strDate[0] + '-' + strDate[1] + '-' + strDate[2];
                        // The exact "d-M-yyyy" parse handles day-first strings, such as day 14 and
                        // month 3. A month-first string such as 3 then 14 fails the exact parse
                        // because there is no month 14, and DateTime.Parse then reads it by the
                        // current culture. If that throws, the catch block retries with the parts
                        // swapped.
                        timerecordpresetModel.BookingDate = DateTime.TryParseExact(resultDate, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(resultDate);
                    }
                    catch
                    {
                        // Reached when the string has fewer than three parts or the culture parse
                        // throws. With fewer than three parts the indexing here throws again, and
                        // the outer generic catch logs and rethrows that exception.
                        string[] strDate = timerecordpresetModel.stringBookingDate.Split('-');
                        string resultDate = strDate[1] + '-' + strDate[0] + '-' + strDate[2];
                        timerecordpresetModel.BookingDate = DateTime.Parse(resultDate);
                    }
                }

                // Name is not assigned here. GetAllTimeRecordPresetByUserID lists only presets
                // whose Name is not null, and UpdateTimeRecordPresetName is where a name is
                // written.
                var timerecordpreset = new TimeRecordPreset();
                timerecordpreset.TimeRecordPresetID = timerecordpresetModel.TimeRecordPresetID;
                timerecordpreset.BookingDate = timerecordpresetModel.BookingDate;
                timerecordpreset.FromTime = timerecordpresetModel.FromTime;
                timerecordpreset.ToTime = timerecordpresetModel.ToTime;
                timerecordpreset.ProjectID = timerecordpresetModel.ProjectID;
                timerecordpreset.ProjectPhaseID = timerecordpresetModel.ProjectPhaseID;


                // A cover type of 0 is replaced by the cover type of the project with the model's
                // ProjectID. FirstOrDefault gives the property type's default when no project
                // matches.
                if ((int)timerecordpresetModel.CoverTypeID == 0)
                {
                    timerecordpreset.CoverTypeID = (from c in dataContext.Projects where c.ProjectID == timerecordpresetModel.ProjectID select c.CoverTypeID).FirstOrDefault();
                }
                else
                {
                    timerecordpreset.CoverTypeID = timerecordpresetModel.CoverTypeID;
                }
                // RelationID is taken from the project, not from the model, so the preset's
                // relation follows whatever project it is booked on.
                timerecordpreset.RelationID = (from c in dataContext.Projects where c.ProjectID == timerecordpresetModel.ProjectID select c.RelationID).FirstOrDefault();
                timerecordpreset.TimeRecordActivityID = timerecordpresetModel.TimeRecordActivityID;
                timerecordpreset.UserID = timerecordpresetModel.UserID;
                timerecordpreset.Description = timerecordpresetModel.Description;
                timerecordpreset.CreatedUser = timerecordpresetModel.CreatedUser;
                timerecordpreset.UpdatedUser = timerecordpresetModel.UpdatedUser;

                // Only CreatedAt is stamped on insert. UpdatedAt is not set here;
                // UpdateTimeRecordPreset is where it gets stamped.
                timerecordpreset.CreatedAt = DateTime.Now;
                AddNew(timerecordpreset);

                // The ID is read back from the entity after AddNew, so it reflects any key that
                // call stores on the entity. Otherwise it is the model's TimeRecordPresetID copied
                // above.
                return timerecordpreset.TimeRecordPresetID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Validation failures are logged instead of thrown, and the method then returns 0
                // instead of an ID. Each entity's header line replaces the text built so far, so
                // when several entities fail, the log keeps only the last entity's property
                // errors.
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                var log = new ErrorLogHandling();
                log.SaveError(string.Empty, "System", "TimeRecordRepository/AddNewTimeRecord", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                return 0;
            }
            catch (Exception ex)
            {
                var log = new ErrorLogHandling();
                log.SaveError(string.Empty, "System", "TimeRecordPresetRepository/AddNewTimeRecord", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Time Record");

                throw ex;
            }
        }

        /// <summary>
        /// Method to update timerecord
        /// </summary>
        /// <param name="TimeRecordModel">update timerecord details</param>
        /// <returns>true or false</returns>
        public bool UpdateTimeRecordPreset(TimeRecordModel timerecordpresetModel)
        {
            try
            {
                if (!string.IsNullOrEmpty(timerecordpresetModel.stringBookingDate))
                {
                    try
                    {
                        string[] strDate = timerecordpresetModel.stringBookingDate.Split('-');
                        string resultDate = strDate[0] + '-' + strDate[1] + '-' + strDate[2];
                        timerecordpresetModel.BookingDate = DateTime.TryParseExact(resultDate, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(resultDate);
                    }
                    catch
                    {
                        string[] strDate = timerecordpresetModel.stringBookingDate.Split('-');
                        string resultDate = strDate[1] + '-' + strDate[0] + '-' + strDate[2];
                        timerecordpresetModel.BookingDate = DateTime.Parse(resultDate);
                    }
                }

                // FirstOrDefault returns null for an unknown ID. The next line then throws a
                // NullReferenceException, and the generic catch at the end rethrows it without
                // logging.
                var listtimerecord = dataContext.TimeRecordPresets.FirstOrDefault(timerecordobj => timerecordobj.TimeRecordPresetID == timerecordpresetModel.TimeRecordPresetID);

                listtimerecord.TimeRecordPresetID = timerecordpresetModel.TimeRecordPresetID;
                listtimerecord.BookingDate = timerecordpresetModel.BookingDate;
                listtimerecord.FromTime = timerecordpresetModel.FromTime;
                listtimerecord.ToTime = timerecordpresetModel.ToTime;
                listtimerecord.ProjectID = timerecordpresetModel.ProjectID;
                listtimerecord.ProjectPhaseID = timerecordpresetModel.ProjectPhaseID;


                // Uses the same cover type and relation rules as AddNewTimeRecordPreset. Changing
                // ProjectID therefore also changes RelationID, and it changes the cover type as
                // well when CoverTypeID is 0.
                if ((int)timerecordpresetModel.CoverTypeID == 0)
                {
                    listtimerecord.CoverTypeID = (from c in dataContext.Projects where c.ProjectID == timerecordpresetModel.ProjectID select c.CoverTypeID).FirstOrDefault();
                }
                else
                {
                    listtimerecord.CoverTypeID = timerecordpresetModel.CoverTypeID;
                }
                listtimerecord.RelationID = (from c in dataContext.Projects where c.ProjectID == timerecordpresetModel.ProjectID select c.RelationID).FirstOrDefault();
                listtimerecord.TimeRecordActivityID = timerecordpresetModel.TimeRecordActivityID;
                listtimerecord.UserID = timerecordpresetModel.UserID;
                listtimerecord.Description = timerecordpresetModel.Description;
                // CreatedUser, CreatedAt and Name are not touched, so an update keeps the preset's
                // creation stamp and its name.
                listtimerecord.UpdatedUser = timerecordpresetModel.UpdatedUser;
                listtimerecord.UpdatedAt = DateTime.Now;

                Update(listtimerecord);

                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // As in AddNewTimeRecordPreset, validation errors are collected with the same
                // last-entity behaviour and logged, and the method returns false instead of
                // throwing.
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                var log = new ErrorLogHandling();
                log.SaveError(string.Empty, "System", "TimeRecordPresetRepository/UpdateTimeRecordPreset", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                return false;
            }
            catch (Exception ex)
            {
                // Other exceptions are rethrown here without being written to the error log.
                throw ex;
            }
        }

        /// <summary>
        /// To check the work time booking is not grater then 20 hours for particular date
        /// </summary>
        /// <param name="bookingDate">booking date</param>
        /// <param name="fromTime">from time</param>
        /// <param name="toTime">to time</param>
        /// <returns>true/false</returns>
        public bool IsBookingHoursForPreset(int timerecordPresetID,string bookingDate, TimeSpan fromTime, TimeSpan toTime)
        {
            try
            {
                // Stays at DateTime's default value when bookingDate is null or empty. The query
                // then matches only presets booked on that default day.
                DateTime newBookingDate = new DateTime();

                if (!string.IsNullOrEmpty(bookingDate))
                {
                    try
                    {
                        string[] strDate = bookingDate.Split('-');
                        string resultDate = strDate[0] + '-' + strDate[1] + '-' + strDate[2];
                        newBookingDate = DateTime.TryParseExact(resultDate, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(resultDate);
                    }
                    catch
                    {

                        string[] strDate = bookingDate.Split('-');
                        string resultDate = strDate[1] + '-' + strDate[0] + '-' + strDate[2];
                        newBookingDate = DateTime.Parse(resultDate);
                    }
                }

                // Day, month and year are compared separately, so the time of day stored in
                // BookingDate does not matter. Only presets of the session user are counted.
                var list = (from tr in dataContext.TimeRecordPresets
                            where tr.BookingDate.Value.Day == newBookingDate.Day
                            && tr.BookingDate.Value.Month == newBookingDate.Month
                            && tr.BookingDate.Value.Year == newBookingDate.Year
                            && tr.UserID == SessionHelper.UserID
                            select new TimeRecordModel()
                            {
                                FromTime = tr.FromTime,
                                ToTime = tr.ToTime,
                                ProjectID  = tr.ProjectID,
                            }).ToList();
                // The loop sums ToTime minus FromTime over all matching presets. Each row's
                // TotalHours receives the running total so far rather than its own span, and only
                // totalHours after the loop is used.
                TimeSpan totalHours = TimeSpan.FromDays(0);
                foreach (var rs in list)
                {
                    rs.TotalHours = totalHours + (rs.ToTime - rs.FromTime);
                    totalHours = rs.TotalHours;
                }

                // The cast to int truncates the hours. For example, presets of 8:00 and 11:30 sum
                // to 19.5 hours, which becomes 19 and returns false; exactly 20 hours or more
                // returns true. True therefore means the day's presets already reach 20 hours.
                var time = (int)totalHours.TotalHours;
                if (time < 20)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                var log = new ErrorLogHandling();
                log.SaveError(string.Empty, "System", "TimeRecordPresetRepository/IsBookingHoursForPreset", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Booking Hours For Preset");

                throw ex;
            }
        }



        /// <summary>
        /// To get work time booking is exists or not
        /// </summary>
        /// <param name="bookingDate">booking date</param>
        /// <param name="fromTime">from time</param>
        /// <param name="toTime">to time</param>
        /// <returns>error message, or empty when there is none</returns>
        public string IsAddWorkTimeExistsForPreset(int timerecordPresetID,string bookingDate, TimeSpan fromTime, TimeSpan toTime)
        {
            try
            {
                DateTime newBookingDate = new DateTime();

                if (!string.IsNullOrEmpty(bookingDate))
                {
                    try
                    {
                        string[] strDate = bookingDate.Split('-');
                        string resultDate = strDate[0] + '-' + strDate[1] + '-' + strDate[2];
                        newBookingDate = DateTime.TryParseExact(resultDate, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(resultDate);
                    }
                    catch
                    {

                        string[] strDate = bookingDate.Split('-');
                        string resultDate = strDate[1] + '-' + strDate[0] + '-' + strDate[2];
                        newBookingDate = DateTime.Parse(resultDate);
                    }
                }

                // An empty return string means the range is accepted, and a non-empty one is the
                // message to show. Equal from and to times pass this first check.
                string ErrorMsg = "";
                if (fromTime > toTime) { return (ErrorMsg = "To Time must be greater than from time"); }

                // Excluding timerecordPresetID keeps a preset that is being edited from clashing
                // with its own stored row. The same-day and session-user filters match
                // IsBookingHoursForPreset.
                var list = dataContext.TimeRecordPresets.Where(x => x.BookingDate.Value.Day == newBookingDate.Day && x.BookingDate.Value.Month == newBookingDate.Month && x.BookingDate.Value.Year == newBookingDate.Year && x.TimeRecordPresetID != timerecordPresetID && x.UserID == SessionHelper.UserID);

                // All rows here share one booking day, so the descending order only decides which
                // clash is found first. The returned message is the same whichever row clashes.
                var Times = list.OrderByDescending(tr => tr.BookingDate).ToList();


                if (Times.Count > 0)
                {
                    foreach (var time in Times)
                    {
                        // Ranges are treated as half-open, so touching ends do not clash. Against
                        // an existing 09:00-10:00, a new 10:00-11:00 gives 10:00 < 10:00, which is
                        // false, so there is no clash. A new 09:30-10:30 gives 09:30 < 10:00 and
                        // 10:30 > 09:00, so it clashes.
                        if (fromTime < time.ToTime && toTime > time.FromTime) { return (ErrorMsg = "Time record already exists for this time range"); }
                    }
                }
                else
                {
                    return (ErrorMsg = "");
                }
                return ErrorMsg;
            }
            catch (Exception ex)
            {
                var log = new ErrorLogHandling();
                log.SaveError(string.Empty, "System", "TimeRecordRepository/IsAddWorkTimeExistsForPreset", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Add Work Time Exists For Preset Or Not");

                throw ex;
            }
        }



        /// <summary>
        /// Get all Time Record History By UserID
        /// </summary>
        /// <returns>List of Time Record History By UserID</returns>
        public IList<TimeRecordModel> GetAllTimeRecordPresetByUserID()
        {
            try
            {
                int id;
                // SessionHelper.UserID is read once on its own. If reading it throws, the method
                // returns null without logging, so callers must handle null as well as an empty
                // list. The query below reads the property again rather than using id.
                try
                {
                    id = SessionHelper.UserID;
                }
                catch (Exception)
                {
                    return null;
                }

                // Presets without a Name are skipped, so the list holds only named presets,
                // ordered by newest booking date first.
                var listTime = (from timerecord in dataContext.TimeRecordPresets
                                where timerecord.UserID == SessionHelper.UserID && timerecord.Name != null
                                
                                select new TimeRecordModel()
                                {
                                    TimeRecordPresetID = timerecord.TimeRecordPresetID,
                                    Name = timerecord.Name,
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
                                    CoverTypeID = timerecord.CoverTypeID
                                }).OrderByDescending(tr => tr.BookingDate).ToList();

                return listTime;
            }
            catch (Exception ex)
            {
                var log = new ErrorLogHandling();
                log.SaveError(string.Empty, "System", "TimeRecordPresetRepository/GetAllTimeRecordPresetByUserID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Time Record Preset By UserID");

                throw ex;

            }
        }


        /// <summary>
        /// used to Update Time Record Preset
        /// </summary>
        /// <param name="id">preset id</param>
        /// <param name="name">preset name</param>
        /// <returns>true or false</returns>
        public bool UpdateTimeRecordPresetName(int id, string name)
        {
            
                // An ID of 0 or an empty name returns false without reading the database. A
                // nonzero ID with no matching row leaves presetObj null and the next access
                // throws. This method has no catch, so that exception reaches the caller unlogged.
                if (id != 0)
                {
                    if (!string.IsNullOrEmpty(name))
                    {
                        var presetObj = dataContext.TimeRecordPresets.FirstOrDefault(timerecordobj => timerecordobj.TimeRecordPresetID == id);
                        presetObj.TimeRecordPresetID = presetObj.TimeRecordPresetID;
                        
                        // Only Name is changed. UpdatedAt and UpdatedUser keep their previous
                        // values.
                        presetObj.Name = name;
                        

                        Update(presetObj);

                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            
        }


        public bool DeleteTimeRecordPreset(int id)
        {
            try
            {
                // A missing row also returns true, so true means no row with that ID remains to
                // delete, not that one was removed here. False comes only from an exception that
                // was caught and logged.
                TimeRecordPreset userResult = dataContext.TimeRecordPresets.Where(ur => ur.TimeRecordPresetID == id).FirstOrDefault();
                if (userResult != null)
                {
                    Delete(userResult);
                    return true;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                var log = new ErrorLogHandling();
                log.SaveError(string.Empty, "System", "TimeRecordPresetRepository/DeleteTimeRecordPreset", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteTimeRecordPreset");
                return false;
            }
        }
    }
}
