/*
 * Stores, reads, changes and removes absence records through the Entity Framework context held by
 * the base repository, mapping entities to AbsenceModel objects for callers. Add and update first
 * turn the model's date strings into FromDate and ToDate, filling a midnight hour with a
 * working-day hour. Failures are written through ErrorLogHandling.SaveError and then rethrown,
 * except that validation failures on update are logged and reported as false. IsAbsenceExists
 * checks for overlapping absences with a stored procedure, scoped to the user held in
 * SessionHelper.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Uses dataContext, AddNew, Update, Delete and GetBy from BaseRepository, so every read and
    /// write goes through that shared context.
    /// </summary>
    public class AbsenceRepository : BaseRepository<DAL.Entity.Absence, CalvoVioDBContext>, IAbsenceRepository
    {
        /// <summary>
        /// Returns null when no absence has the given ID, because FirstOrDefault yields the default
        /// for an empty result. DisplayName is left unset here, unlike GetAllAbsence.
        /// </summary>
        public AbsenceModel GetAbsenceByAbsenceID(int absenceId)
        {
            AbsenceModel absenceModel;
            ErrorLogHandling ErrLog;
            try
            {
                // The projection is part of the query, so only the listed columns are read and no
                // Absence entity is built.
                absenceModel = dataContext.Absences.Where(absences => absences.AbsenceID == absenceId)
                                               .Select(absences => new AbsenceModel
                                               {
                                                   AbsenceID = absences.AbsenceID,
                                                   FromDate = absences.FromDate,
                                                   ToDate = absences.ToDate,
                                                   Description = absences.Description,
                                                   CreatedUser = absences.CreatedUser,
                                                   UpdatedUser = absences.UpdatedUser,
                                                   CreatedAt = absences.CreatedAt,
                                                   UpdatedAt = absences.UpdatedAt,
                                               })
                                               .FirstOrDefault();
                return absenceModel;
            }
            catch (Exception Ex)
            {
                ErrLog = new ErrorLogHandling();
                // The log call comes before the rethrow, so the caller still receives the same
                // exception object.
                ErrLog.SaveError("", "System", "AbsenceRepository/GetAbsenceByAbsenceID", Ex.StackTrace.ToString(), Ex.Message.ToString(), "Error generating at GetAbsenceByAbsenceID");
                throw Ex;
            }
        }
        /// <summary>
        /// Returns an empty list when the table has no rows, never null, because ToList always
        /// builds a list.
        /// </summary>
        public IList<AbsenceModel> GetAllAbsence()
        {
            IList<AbsenceModel> absenceList;
            ErrorLogHandling ErrLog;
            try
            {
                absenceList = new List<AbsenceModel>();
                // DisplayName comes from a subquery on Users matched by CreatedUser; when no user
                // matches it is null. Sorting by AbsenceID gives callers a fixed order.
                absenceList = dataContext.Absences.Select(absences => new AbsenceModel
                {
                    AbsenceID = absences.AbsenceID,
                    FromDate = absences.FromDate,
                    ToDate = absences.ToDate,
                    Description = absences.Description,
                    CreatedUser = absences.CreatedUser,
                    DisplayName = dataContext.Users.Where(u => u.UserID == absences.CreatedUser).Select(u => u.DisplayName).FirstOrDefault(),
                    UpdatedUser = absences.UpdatedUser,
                    CreatedAt = absences.CreatedAt,
                    UpdatedAt = absences.UpdatedAt,
                }).OrderBy(d => d.AbsenceID).ToList();
                return absenceList;
            }
            catch (Exception Ex)
            {
                ErrLog = new ErrorLogHandling();
                ErrLog.SaveError("", "System", "AbsenceRepository/GetAllAbsence", Ex.StackTrace.ToString(), Ex.Message.ToString(), "Error generating at GetAllAbsence");
                throw Ex;
            }
        }
        /// <summary>
        /// Returns the new record's AbsenceID as the entity holds it after AddNew. A validation
        /// failure is logged and rethrown; any other exception is rethrown without logging.
        /// </summary>
        public int AddNewAbsence(AbsenceModel absenceModel)
        {
            DAL.Entity.Absence absence;
            try
            {
                #region Effective datetime format conversion for FromDate and ToDate
                // When stringFromDate is null or empty, FromDate keeps the value already on the
                // model.
                if (!string.IsNullOrEmpty(absenceModel.stringFromDate))
                {
                    try
                    {
                        // Expects text shaped like "A-B-C HH:mm": Formats[2] then holds the third
                        // date part, a space and the time. A string without a time part makes
                        // ssplit[1] go out of range, which sends control to the catch branch.
                        string[] Formats = absenceModel.stringFromDate.Split('-');
                        string DateFormat = Formats[0] + "-" + Formats[1] + "-" + Formats[2];
                        string[] ssplit = Formats[2].Split(' ');
                        string Date = ssplit[0];
                        string[] split = ssplit[1].Split(':');
                        // Only the exact text "00" is replaced. "X-Y-Z 00:30" becomes "X-Y-Z
                        // 08:30", so an absence given at midnight starts at eight; "X-Y-Z 0:30"
                        // stays as it is.
                        if(split[0].ToString() == "00")
                        {
                            split[0] = "08";
                        }
                        // Any seconds are dropped, because only split[0] and split[1] are joined:
                        // "X-Y-Z 10:15:45" becomes "X-Y-Z 10:15" before DateTime.Parse.
                        string finalstring = Formats[0] + "-" + Formats[1] + "-" + Date + " " + split[0] + ":" + split[1];
                        absenceModel.FromDate = DateTime.Parse(finalstring);
                    }
                    catch
                    {
                        // The retry swaps the first two date parts, so "X-Y-Z 00:30" is parsed as
                        // "Y-X-Z 08:30". If this also throws, the outer catch rethrows without
                        // logging.
                        string[] Formats = absenceModel.stringFromDate.Split('-');
                        string DateFormat = Formats[1] + "-" + Formats[0] + "-" + Formats[2];
                        string[] ssplit = Formats[2].Split(' ');
                        string Date = ssplit[0];
                        string[] split = ssplit[1].Split(':');
                        if (split[0].ToString() == "00")
                        {
                            split[0] = "08";
                        }
                        string finalstring = Formats[1] + "-" + Formats[0] + "-" + Date + " " + split[0] + ":" + split[1];
                        absenceModel.FromDate = DateTime.Parse(finalstring);
                    }
                }

                // The end date follows the same steps as the start date, but a "00" hour becomes
                // "17", so "X-Y-Z 00:00" is parsed as "X-Y-Z 17:00".
                if (!string.IsNullOrEmpty(absenceModel.stringToDate))
                {
                    try
                    {
                        string[] Formats = absenceModel.stringToDate.Split('-');
                        string DateFormat = Formats[0] + "-" + Formats[1] + "-" + Formats[2];
                        string[] ssplit = Formats[2].Split(' ');
                        string Date = ssplit[0];
                        string[] split = ssplit[1].Split(':');
                        if (split[0].ToString() == "00")
                        {
                            split[0] = "17";
                        }
                        string finalstring = Formats[0] + "-" + Formats[1] + "-" + Date + " " + split[0] + ":" + split[1];
                        absenceModel.ToDate = DateTime.Parse(finalstring);
                    }
                    catch
                    {
                        string[] Formats = absenceModel.stringToDate.Split('-');
                        string DateFormat = Formats[1] + "-" + Formats[0] + "-" + Formats[2];
                        string[] ssplit = Formats[2].Split(' ');
                        string Date = ssplit[0];
                        string[] split = ssplit[1].Split(':');
                        if (split[0].ToString() == "00")
                        {
                            split[0] = "17";
                        }
                        string finalstring = Formats[1] + "-" + Formats[0] + "-" + Date + " " + split[0] + ":" + split[1];
                        absenceModel.ToDate = DateTime.Parse(finalstring);
                    }
                }
                #endregion

                // Only the dates, the description and the creator are copied. CreatedAt is set
                // from the server clock and never from the model.
                absence = new DAL.Entity.Absence();
                absence.FromDate = absenceModel.FromDate;
                absence.ToDate = absenceModel.ToDate;
                absence.Description = absenceModel.Description;
                absence.CreatedUser = absenceModel.CreatedUser;
                absence.CreatedAt = DateTime.Now;
                AddNew(absence);
                return absence.AbsenceID;
            }
            catch (DbEntityValidationException dbEx)
            {
                string sMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // Each entity's header replaces sMessage, so the logged text holds the header
                    // and property errors of the last entity in EntityValidationErrors.
                    sMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                         validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        sMessage +=
                            Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var ErrLog = new ErrorLogHandling();
                ErrLog.SaveError("", "System", "AbsenceRepository/AddNewAbsence", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), sMessage);
                throw dbEx;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>
        /// Returns false both when no record has the model's AbsenceID and when entity validation
        /// fails. Other exceptions are rethrown without logging.
        /// </summary>
        public bool UpdateAbsence(AbsenceModel absenceModel)
        {
            DAL.Entity.Absence absence;
            try
            {
                // The record is loaded before the dates are parsed, so a missing ID returns false
                // without touching the date strings.
                absence = dataContext.Absences.FirstOrDefault(docobj => docobj.AbsenceID == absenceModel.AbsenceID);

                if (absence != null)
                {
                    #region Effective datetime format conversion for FromDate and ToDate
                    // The date conversion is the same as in AddNewAbsence: a "00" start hour
                    // becomes 08, a "00" end hour becomes 17, and day and month swap if the first
                    // parse throws.
                    if (!string.IsNullOrEmpty(absenceModel.stringFromDate))
                    {
                        try
                        {
                            string[] Formats = absenceModel.stringFromDate.Split('-');
                            string DateFormat = Formats[0] + "-" + Formats[1] + "-" + Formats[2];
                            string[] ssplit = Formats[2].Split(' ');
                            string Date = ssplit[0];
                            string[] split = ssplit[1].Split(':');
                            if (split[0].ToString() == "00")
                            {
                                split[0] = "08";
                            }
                            string finalstring = Formats[0] + "-" + Formats[1] + "-" + Date + " " + split[0] + ":" + split[1];
                            absenceModel.FromDate = DateTime.Parse(finalstring);
                        }
                        catch
                        {
                            string[] Formats = absenceModel.stringFromDate.Split('-');
                            string DateFormat = Formats[1] + "-" + Formats[0] + "-" + Formats[2];
                            string[] ssplit = Formats[2].Split(' ');
                            string Date = ssplit[0];
                            string[] split = ssplit[1].Split(':');
                            if (split[0].ToString() == "00")
                            {
                                split[0] = "08";
                            }
                            string finalstring = Formats[1] + "-" + Formats[0] + "-" + Date + " " + split[0] + ":" + split[1];
                            absenceModel.FromDate = DateTime.Parse(finalstring);
                        }
                    }

                    if (!string.IsNullOrEmpty(absenceModel.stringToDate))
                    {
                        try
                        {
                            string[] Formats = absenceModel.stringToDate.Split('-');
                            string DateFormat = Formats[0] + "-" + Formats[1] + "-" + Formats[2];
                            string[] ssplit = Formats[2].Split(' ');
                            string Date = ssplit[0];
                            string[] split = ssplit[1].Split(':');
                            if (split[0].ToString() == "00")
                            {
                                split[0] = "17";
                            }
                            string finalstring = Formats[0] + "-" + Formats[1] + "-" + Date + " " + split[0] + ":" + split[1];
                            absenceModel.ToDate = DateTime.Parse(finalstring);
                        }
                        catch
                        {
                            string[] Formats = absenceModel.stringToDate.Split('-');
                            string DateFormat = Formats[1] + "-" + Formats[0] + "-" + Formats[2];
                            string[] ssplit = Formats[2].Split(' ');
                            string Date = ssplit[0];
                            string[] split = ssplit[1].Split(':');
                            if (split[0].ToString() == "00")
                            {
                                split[0] = "17";
                            }
                            string finalstring = Formats[1] + "-" + Formats[0] + "-" + Date + " " + split[0] + ":" + split[1];
                            absenceModel.ToDate = DateTime.Parse(finalstring);
                        }
                    }
                    #endregion

                    // CreatedUser and CreatedAt are not touched, so the creator and creation time
                    // stay as first saved.
                    absence.FromDate = absenceModel.FromDate;
                    absence.ToDate = absenceModel.ToDate;
                    absence.Description = absenceModel.Description;
                    absence.UpdatedUser = absenceModel.UpdatedUser;
                    absence.UpdatedAt = DateTime.Now;
                    // The entity passed to Update is the one loaded from dataContext, so the base
                    // repository works with the tracked instance.
                    Update(absence);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (DbEntityValidationException dbEx)
            {
                // This builds the same message as in AddNewAbsence, so the log again holds only
                // the last entity's errors.
                string sMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    sMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                         validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        sMessage +=
                            Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var ErrLog = new ErrorLogHandling();
                ErrLog.SaveError("", "System", "AbsenceRepository/UpdateAbsence", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), sMessage);
                // Unlike AddNewAbsence, the validation exception is not rethrown here; the caller
                // sees only false.
                return false;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }
        /// <summary>
        /// Returns true after Delete is called on a found record and false when GetBy finds none.
        /// </summary>
        public bool DeleteAbsence(int absenceId)
        {
            DAL.Entity.Absence absence;
            ErrorLogHandling ErrLog;
            try
            {
                // GetBy from the base repository takes the filter as an expression.
                absence = GetBy(wf => wf.AbsenceID == absenceId);

                if (absence != null)
                {
                    Delete(absence);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception Ex)
            {
                ErrLog = new ErrorLogHandling();
                ErrLog.SaveError("", "System", "AbsenceRepository/DeleteAbsence", Ex.StackTrace.ToString(), Ex.Message.ToString(), "Error generating at DeleteAbsence");
                // Both lookup and delete failures are logged under the same method name before
                // rethrow.
                throw Ex;
            }
        }
        /// <summary>
        /// Returns true when the stored procedure returns at least one row for the given range. The
        /// caller's absenceId goes to the procedure as its first argument.
        /// </summary>
        public bool IsAbsenceExists(int absenceId, DateTime? fromDate, DateTime? toDate)
        {
            try
            {
                bool result = false;
                // The user comes from the session, not from a parameter, so the check only covers
                // the logged-in user's absences.
                int LoginUser = SessionHelper.UserID;
                // Arguments bind by position to @p0 to @p3 in the order absenceId, user ID,
                // fromDate, toDate, so changing the order changes what the procedure receives. The
                // Select runs after the rows are read and copies only the ID and both dates.
                IList<AbsenceModel> absences = dataContext.Database.SqlQuery<AbsenceModel>("dbo.ValidateFromAndToDateRanges @p0,@p1,@p2,@p3", absenceId, LoginUser, fromDate, toDate)
                                               .Select(a => new AbsenceModel
                                               {
                                                   AbsenceID = a.AbsenceID,
                                                   FromDate = a.FromDate,
                                                   ToDate = a.ToDate
                                               }).ToList();
                // An empty result means the range clashes with no other absence, so the result is
                // false.
                if (absences != null && absences.Count != 0)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
                return result;
            }
            catch (Exception Ex)
            {
                var ErrLog = new ErrorLogHandling();
                ErrLog.SaveError("", "System", "AbsenceRepository/IsAbsenceExists", Ex.StackTrace.ToString(), Ex.Message.ToString(), "Error generating at IsAbsenceExists Or Not");
                throw Ex;
            }
        }
    }
}
