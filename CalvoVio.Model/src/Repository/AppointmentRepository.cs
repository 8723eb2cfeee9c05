/*
 * Reads and writes appointment records for leads through the Entity Framework context that the
 * base repository supplies. The two readers project appointment entities into AppointmentModel
 * objects with LINQ: one returns the first active appointment for a lead, the other returns every
 * appointment. The add and update methods reorder the model's text date, pick a stored procedure
 * name from app settings (falling back to a built-in name), and run it with positional parameters.
 * Failures are logged through ErrorLogHandling and rethrown. The exception is entity validation
 * errors in the writers, which are logged and turned into 0 or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System.Data;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using System.Linq.Expressions;
using System.Web.Configuration;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for the Appointment entity; dataContext comes from BaseRepository and is shared
    /// by all four methods.
    /// </summary>
    public class AppointmentRepository : BaseRepository<DAL.Entity.Appointment, CalvoVioDBContext>, IAppointmentRepository
    {
        /// <summary>
        /// Returns null when the lead has no active appointment; if several are active, the query
        /// has no ordering, so which one FirstOrDefault picks is up to the database.
        /// </summary>
        public AppointmentModel GetAppointmentByLeadID(int leadId)
        {

            try
            {
                // Only rows with IsActive true count, so deactivated appointments for the lead are
                // ignored here.
                AppointmentModel appoint = (from appointment in dataContext.Appointments
                              where appointment.LeadID == leadId && appointment.IsActive == true
                              select new AppointmentModel
                              {
                                  AppointmentID = appointment.AppointmentID,
                                  AppointmentDate = appointment.AppointmentDate,
                                  CreatedUser = appointment.CreatedUser,
                                  UpdatedUser = appointment.UpdatedUser,
                                  CreatedAt = appointment.CreatedAt,
                                  UpdatedAt = appointment.UpdatedAt,
                                  IsActive = appointment.IsActive,
                                  LeadID = appointment.LeadID,
                                  RelationID = appointment.RelationID,
                                  QuoteID = appointment.QuoteID

                              }).FirstOrDefault();

                return appoint;
            }
            catch (Exception ex)
            {
                ErrorLogHandling e1 = new ErrorLogHandling();
                // Logs with the "System" user and a location tag before rethrowing, so callers
                // still see the exception.
                e1.SaveError(string.Empty, "System", "AppointmentRepository/GetAppointmentByLeadID" ,ex.StackTrace.ToString(), ex.Message.ToString(),
                    "Error generating at Get Appointment By Lead ID in Appointment Repository");
                throw ex;
            }
        }

        /// <summary>
        /// Unlike the lead lookup, this has no IsActive filter and returns inactive appointments
        /// too, sorted by AppointmentID ascending.
        /// </summary>
        public IList<AppointmentModel> GetAllAppintment()
        {

            try
            {
                // ToList runs the query inside the try, so database errors are caught and logged
                // here rather than at the caller.
                var appoint = (from appointment in dataContext.Appointments
                              select new AppointmentModel
                              {
                                  AppointmentID = appointment.AppointmentID,
                                  AppointmentDate = appointment.AppointmentDate,
                                  CreatedUser = appointment.CreatedUser,
                                  UpdatedUser = appointment.UpdatedUser,
                                  CreatedAt = appointment.CreatedAt,
                                  UpdatedAt = appointment.UpdatedAt,
                                  IsActive = appointment.IsActive,
                                  LeadID = appointment.LeadID,
                                  RelationID = appointment.RelationID,
                                  QuoteID = appointment.QuoteID

                              }).OrderBy(a => a.AppointmentID).ToList();

                return appoint;
            }
            catch (Exception ex)
            {
                ErrorLogHandling e1 = new ErrorLogHandling();
                e1.SaveError(string.Empty, "System", "AppointmentRepository/GetAllAppintment", ex.StackTrace.ToString(), ex.Message.ToString(),
                    "Error generating at Get All Appintment in Appointment Repository");
                throw ex;
            }
        }

        /// <summary>
        /// Returns the numeric result of the create procedure as an int, 0 after a validation
        /// error, or rethrows any other logged exception.
        /// </summary>
        public int AddNewAppointment(AppointmentModel appointmentModel)
        {
            try
            {
                string ChangeDate = "";
                // With a null or empty date, ChangeDate stays an empty string, and that empty
                // string is what the procedure receives as its first parameter.
                if (!string.IsNullOrEmpty(appointmentModel.SelectAppointmentDate))
                {
                    try
                    {

                        // Text shaped like dd-MM-yyyy HH:mm splits on '-' into dd, MM and "yyyy
                        // HH:mm"; the last piece splits on the space into yyyy and HH:mm, and they
                        // are rejoined as yyyy-MM-dd HH:mm.
                        var res = appointmentModel.SelectAppointmentDate.Split('-');
                        var ress = res[2].Split(' ');
                        ChangeDate = ress[0] + '-' + res[1] + '-' + res[0] + ' ' + ress[1];
                        // Input with fewer than two dashes or no space throws
                        // IndexOutOfRangeException before parsing.
                        appointmentModel.AppointmentDate = DateTime.Parse(ChangeDate);
                    }
                    catch
                    {
                        // These steps repeat the try block unchanged, so the same bad input throws
                        // again and reaches the outer catch, which logs and rethrows it.
                        var res = appointmentModel.SelectAppointmentDate.Split('-');
                        var ress = res[2].Split(' ');
                        ChangeDate = ress[0] + '-' + res[1] + '-' + res[0] + ' ' + ress[1];
                        appointmentModel.AppointmentDate = DateTime.Parse(ChangeDate);
                    }
                }
                // Default procedure name, used when the app setting is missing or empty.
                string proccName = "dbo.CreateNewAppointmentFromLeads";
                ErrorLogHandling logSave = new ErrorLogHandling();
                try
                {

                    // A non-empty CreateNewAppointmentFromLeads app setting replaces the default
                    // name.
                    string value = Convert.ToString(WebConfigurationManager.AppSettings["CreateNewAppointmentFromLeads"]);
                    // A missing setting is only logged; execution continues with the default
                    // procedure.
                    if (string.IsNullOrEmpty(value))
                    {
                        logSave.SaveError(string.Empty, "System", "AppointmentRepository/AddNewAppointment", "null value is at CreateNewAppointmentFromLeads in app.setting", "null value is at CreateNewAppointmentFromLeads in app.setting",
                      "Error generating at Create New Appointment From Leads getting app key value.");
                    }
                    else
                    {
                        proccName = value;
                    }

                }
                catch (Exception ex)
                {
                    logSave.SaveError(string.Empty, "System", "AppointmentRepository/AddNewAppointment", "null value is at CreateNewAppointmentFromLeads in app.setting", "null value is at CreateNewAppointmentFromLeads in app.setting",
                      "Error generating at Create New Appointment From Leads getting app key value.");
                    throw ex;
                }
                if (appointmentModel.SelectAppointmentDate == "")
                {
                    appointmentModel.SelectAppointmentDate = null;
                }
                // The procedure name is joined into the SQL text, while @p0 to @p4 are bound
                // positionally to the five arguments that follow: the reordered date text, then
                // relation, quote, lead and creating user, each passed as a string.
                string query = "exec  " + proccName + " @p0,@p1,@p2,@p3,@p4";
                var data = dataContext.Database.SqlQuery<decimal>(query, ChangeDate, Convert.ToString(appointmentModel.RelationID), Convert.ToString(appointmentModel.QuoteID), Convert.ToString(appointmentModel.LeadID), Convert.ToString(appointmentModel.CreatedUser)).FirstOrDefault();
               
                // The procedure's single decimal result is cast to int, which drops any fractional
                // part; if no row comes back, FirstOrDefault yields 0.
                return (int)data;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                string erroMessage = string.Empty;
                // Each pass reassigns erroMessage with a new header, so only the last entity's
                // header and property errors end up in the log.
                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    erroMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        erroMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling e1 = new ErrorLogHandling();
                e1.SaveError(string.Empty, "System", "AppointmentRepository/AddNewAppointment", ex.StackTrace.ToString(), ex.Message.ToString(),
                    erroMessage);
                // Validation failures are reported to the caller as 0 instead of an exception.
                return 0;
            }
            catch (Exception ex)
            {
                ErrorLogHandling e1 = new ErrorLogHandling();
                e1.SaveError(string.Empty, "System", "AppointmentRepository/AddNewAppointment", ex.StackTrace.ToString(), ex.Message.ToString(),
                    "Error generating at Add New Appointment in Appointment Repository");
                throw ex;
            }

        }

        /// <summary>
        /// Mirrors AddNewAppointment but calls the update procedure and returns its bool result;
        /// the result is false after a validation error or when no row comes back.
        /// </summary>
        public bool UpdateAppointment(AppointmentModel appointmentModel)
        {
            try
            {
                string ChangeDate = "";
                // Same date reordering as AddNewAppointment; an empty date leaves ChangeDate as an
                // empty string.
                if (!string.IsNullOrEmpty(appointmentModel.SelectAppointmentDate))
                {
                    try
                    {
                        var res = appointmentModel.SelectAppointmentDate.Split('-');
                        var ress = res[2].Split(' ');
                        ChangeDate = ress[0] + '-' + res[1] + '-' + res[0] + ' ' + ress[1];
                        appointmentModel.AppointmentDate = DateTime.Parse(ChangeDate);
                    }
                    catch
                    {
                        var res = appointmentModel.SelectAppointmentDate.Split('-');
                        var ress = res[2].Split(' ');
                        ChangeDate = ress[0] + '-' + res[1] + '-' + res[0] + ' ' + ress[1];
                        appointmentModel.AppointmentDate = DateTime.Parse(ChangeDate);
                    }
                }
                // Default update procedure name, used unless the UpdateAppointmentFromLeads app
                // setting holds a non-empty value.
                string proccName = "dbo.UpdateAppointmentFromLeads";
                ErrorLogHandling logSave = new ErrorLogHandling();
                try
                {

                    string valueLog = Convert.ToString(WebConfigurationManager.AppSettings["UpdateAppointmentFromLeads"]);
                    if (string.IsNullOrEmpty(valueLog))
                    {
                        // As in the add path, a missing setting is only logged and the default
                        // name stays in effect.
                        logSave.SaveError(string.Empty, "System", "AppointmentRepository/UpdateAppointment", "null value is at UpdateAppointmentFromLeads in app.setting", "null value is at CreateNewAppointmentFromLeads in app.setting",
                      "Error generating at Update Appointment From Leads getting app key value.");
                    }
                    else
                    {
                        proccName = valueLog;
                    }

                }
                catch (Exception ex)
                {
                    logSave.SaveError(string.Empty, "System", "AppointmentRepository/UpdateAppointment", "null value is at UpdateAppointmentFromLeads in app.setting", "null value is at CreateNewAppointmentFromLeads in app.setting",
                      "Error generating at Update Appointment From Leads getting app key value.");
                    throw ex;
                }
                if (appointmentModel.SelectAppointmentDate == "")
                {
                    appointmentModel.SelectAppointmentDate = null;
                }
                // Six positional parameters are used here. UpdatedUser takes the place of
                // CreatedUser, and AppointmentID is added last as @p5, which the procedure
                // receives as the row to update.
                string query = "exec  " + proccName + " @p0,@p1,@p2,@p3,@p4,@p5";
                var data = dataContext.Database.SqlQuery<bool>(query, ChangeDate, Convert.ToString(appointmentModel.RelationID), Convert.ToString(appointmentModel.QuoteID), Convert.ToString(appointmentModel.LeadID), Convert.ToString(appointmentModel.UpdatedUser), Convert.ToString(appointmentModel.AppointmentID)).FirstOrDefault(); ;
               
                return data;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                string erroMessage = string.Empty;
                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    erroMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        erroMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling e1 = new ErrorLogHandling();
                e1.SaveError(string.Empty, "System", "AppointmentRepository/UpdateAppointment", ex.StackTrace.ToString(), ex.Message.ToString(),
                    erroMessage);

                // Validation failures are returned as false, so callers cannot tell them apart
                // from a procedure that itself returned false.
                return false;
            }
            catch (Exception ex)
            {
                // Any other error, including date parsing failures, is logged under the update
                // location and rethrown.
                ErrorLogHandling e1 = new ErrorLogHandling();
                e1.SaveError(string.Empty, "System", "AppointmentRepository/UpdateAppointment", ex.StackTrace.ToString(), ex.Message.ToString(),
                    "Error generating at Update Appointment in Appointment Repository");
                throw ex;
            }


        }

    }
}
