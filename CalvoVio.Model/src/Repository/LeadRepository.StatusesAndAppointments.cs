/*
 * Reads and updates lead data through the repository's dataContext. It can look up the final,
 * successful lead-module statuses of a security key, count leads through a stored procedure, check
 * whether a status is final but unsuccessful, set the appointment or confirmation flag on one
 * lead, and read those flags back. Each method does its work inside a try block, records any
 * exception with ErrorLogHandling.SaveError under a location string, then rethrows it to the
 * caller. The two update methods load the tracked lead, change one flag and the audit fields, and
 * pass it to the base repository's Update. The read methods build their DTOs inside the query, so
 * only the listed columns are fetched.
 */
namespace CalvoVio.Model.Repository
{
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.ErrorHanddling;
    using CalvoVio.Model.DTO;
    using CalvoVio.Model.Helper;
    using CalvoVio.Model.Repository.Interface;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Entity;
    using System.Data.Entity.Validation;
    using System.Linq;
    using System.Runtime;

    public partial class LeadRepository : BaseRepository<Lead, CalvoVioDBContext>, ILeadRepository
    {
        /// <summary>
        /// Get Final And Successful Status By SecurityId
        /// </summary>
        /// <param name="securityId"></param>
        /// <returns></returns>
        public StatusModel GetFinalAndSuccessfulStatusBySecurityId(int securityId)
        {
            StatusModel status;
            ErrorLogHandling eLog;
            try
            {
                // Every lead-module status of the given security key that is final and successful
                // qualifies. With no ordering, which match
                // FirstOrDefault returns depends on the database.
                var model = dataContext.Status.Where(log => log.SecurityKeyID == securityId && log.ModuleLeads == true && log.IsFinal == true && log.IsSuccesful == true).Select(
                    log => new StatusModel
                    {
                        Id = log.Id,
                        IsFinal = log.IsFinal,
                        IsSuccesful = log.IsSuccesful,
                        ModuleProcessing = log.ModuleProcessing,
                        ModuleLeads = log.ModuleLeads,
                        SecurityKeyID = log.SecurityKeyID,
                        ModuleAdvisor = log.ModuleAdvisor,
                        ModuleWebForms = log.ModuleWebForms,
                        CreatedAt = log.CreatedAt,
                        UpdatedAt = log.UpdatedAt,
                        Name = log.Name,
                        Color = log.Color,
                    }
                    );
                // FirstOrDefault returns null when no status matches, so callers must handle a
                // null StatusModel.
                status = model.FirstOrDefault();
            }
            catch (Exception ex)
            {
                eLog = new ErrorLogHandling();
                // The failure is logged with its stack trace, message and this method's location
                // before the same exception leaves the method, so callers still see it.
                eLog.SaveError("", "System", "StatusRepository/GetFinalAndSuccessfulStatusBySecurityId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Final And Successful Status By SecurityId");
                throw ex;
            }
            return status;
        }

        /// <summary>
        /// Get All Final And Successful Status By SecurityId
        /// </summary>
        /// <param name="securityId"></param>
        /// <returns></returns>
        public IList<StatusModel> GetAllFinalAndSuccessfulStatusBySecurityId(int securityId)
        {
            IList<StatusModel> status;
            ErrorLogHandling eLog;
            try
            {
                // This returns every final, successful lead-module status of the given security
                // key, or an empty list if none exist.
                var model = dataContext.Status.Where(log => log.SecurityKeyID == securityId && log.ModuleLeads == true && log.IsFinal == true && log.IsSuccesful == true).Select(
                    log => new StatusModel
                    {
                        Id = log.Id,
                        IsFinal = log.IsFinal,
                        IsSuccesful = log.IsSuccesful,
                        ModuleProcessing = log.ModuleProcessing,
                        ModuleLeads = log.ModuleLeads,
                        SecurityKeyID = log.SecurityKeyID,
                        ModuleAdvisor = log.ModuleAdvisor,
                        ModuleWebForms = log.ModuleWebForms,
                        CreatedAt = log.CreatedAt,
                        UpdatedAt = log.UpdatedAt,
                        Name = log.Name,
                        Color = log.Color,
                    }
                    );
                // ToList runs the query here, inside the try block, so a database error is logged
                // by this method and not later when the caller enumerates the result.
                status = model.ToList();
            }
            catch (Exception ex)
            {
                eLog = new ErrorLogHandling();
                eLog.SaveError("", "System", "StatusRepository/GetAllFinalAndSuccessfulStatusBySecurityId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Final And Successful Status By SecurityId");
                throw ex;
            }
            return status;
        }

        /// <summary>
        /// Get Lead Count By Status
        /// </summary>
        /// <param name="isFinalStatus"></param>
        /// <param name="lastName"></param>
        /// <param name="postalCode"></param>
        /// <param name="leadSourceOriginID"></param>
        /// <param name="leadSourceActionID"></param>
        /// <param name="leadStatus"></param>
        /// <param name="sortOrder"></param>
        /// <param name="sortName"></param>
        /// <returns></returns>
        public int GetLeadCount(bool isFinalStatus, string lastName, string postalCode, int? leadSourceOriginID, int? leadSourceActionID, int? leadStatus, bool sortOrder, string sortName)
        {
            bool? filter;
            ErrorLogHandling eLog;
            try
            {

                // Only a true isFinalStatus becomes a value. A false is sent to the procedure as
                // null, not as false: with isFinalStatus false, @p0 is null.
                filter = null;

                if (isFinalStatus == true)
                {
                    filter = true;
                }
                // The eight arguments bind to @p0 through @p7 in order, so their order must match
                // the procedure's parameters. The count comes from loading every returned row into
                // memory and counting the list, and the sort arguments are still passed even
                // though only the count is used.
                return dataContext.LeadDataWithOtherDatas.SqlQuery("dbo.GetAllLeadDetailsByStatus @p0, @p1,@p2,@p3,@p4,@p5,@p6,@p7",
                        filter, lastName, postalCode, leadSourceOriginID, leadSourceActionID, leadStatus, sortOrder, sortName).ToList().Count;
            }
            catch (Exception ex)
            {
                eLog = new ErrorLogHandling();
                eLog.SaveError("", "System", "LeadRepository/GetLeadCount", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Lead Count");
                throw ex;
            }
        }

        /// <summary>
        /// Lead Status Is Final And Not SuccesFul
        /// </summary>
        /// <param name="statusId"></param>
        /// <returns></returns>
        public bool LeadStatusIsFinalAndNotSuccesFul(int statusId)
        {
            Status status;
            ErrorLogHandling eLog;
            try
            {
                // If no status has this id, status is null and reading IsFinal throws a
                // NullReferenceException, which is logged and rethrown below.
                status = dataContext.Status.Where(s => s.Id == statusId).FirstOrDefault();
                // A final, unsuccessful status gives true. A final, successful status gives false,
                // and a status that is not final gives false whatever its success flag.
                if (status.IsFinal && !status.IsSuccesful)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                eLog = new ErrorLogHandling();
                eLog.SaveError("", "System", "LeadRepository/LeadStatusIsFinalAndNotSuccesFul", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Lead Status Is Final And Not SuccesFul");
                throw ex;
            }
        }

        /// <summary>
        /// Update Appointment Lead
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool UpdateAppointmentLead(int id)
        {
            Lead lead;
            string message;
            ErrorLogHandling eLog;
            try
            {
                // If no lead has this id, lead is null and the next assignment throws. The general
                // catch below then logs and rethrows that exception, so the method never returns
                // false.
                lead = dataContext.Leads.Where(w => w.LeadID == id).FirstOrDefault();
                lead.LeadID = id;
                // The flag is only ever set to true here. Calling the method again leaves it true
                // and refreshes only the audit fields.
                lead.IsAppointment = true;
                // The audit fields take local server time and the user id held by SessionHelper
                // for the current session.
                lead.UpdatedAt = DateTime.Now;
                lead.UpdatedUser = SessionHelper.UserID;
                // True is returned only after Update finishes without throwing. Any failure
                // reaches the caller as an exception.
                this.Update(lead);
                return true;
            }
            catch (DbEntityValidationException e)
            {
                message = string.Empty;

                foreach (var eve in e.EntityValidationErrors)
                {
                    // message is reassigned for each failing entity, not appended. If two entities
                    // fail validation, only the second entity's header and property errors reach
                    // the log.
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        // Each property error goes on its own line under its entity header, giving
                        // the property name and the validator's message.
                        message += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                eLog = new ErrorLogHandling();
                eLog.SaveError("", "System", "LeadRepository/UpdateAppointmentLead;", e.StackTrace.ToString(), e.Message.ToString(), message);
                throw e;
            }
            catch (Exception ex)
            {
                eLog = new ErrorLogHandling();
                eLog.SaveError("", "System", "LeadRepository/UpdateAppointmentLead", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update_FlexChartSetting Appointment Lead");
                throw ex;
            }
        }

        /// <summary>
        /// Update Confirmation Lead
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool UpdateConfirmationLead(int id)
        {
            Lead lead;
            string message;
            ErrorLogHandling eLog;
            try
            {
                // Mirrors UpdateAppointmentLead but sets IsConfirmation. An unknown id likewise
                // throws instead of returning false.
                lead = dataContext.Leads.Where(w => w.LeadID == id).FirstOrDefault();
                lead.LeadID = id;
                lead.IsConfirmation = true;
                lead.UpdatedAt = DateTime.Now;
                lead.UpdatedUser = SessionHelper.UserID;
                this.Update(lead);
                return true;
            }
            catch (DbEntityValidationException e)
            {
                message = string.Empty;

                // As in UpdateAppointmentLead, only the last failing entity's errors survive in
                // message, because each entity overwrites it.
                foreach (var eve in e.EntityValidationErrors)
                {
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        message += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                eLog = new ErrorLogHandling();
                eLog.SaveError("", "System", "LeadRepository/UpdateConfirmationLead", e.StackTrace.ToString(), e.Message.ToString(), message);
                throw e;
            }
            catch (Exception ex)
            {
                eLog = new ErrorLogHandling();
                eLog.SaveError("", "System", "LeadRepository/UpdateConfirmationLead", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update_FlexChartSetting Confirmation Lead");
                throw ex;
            }
        }

        /// <summary>
        /// return Lead Appointment And Confirmation Details By LeadID
        /// </summary>
        /// <param name="leadId"></param>
        /// <returns></returns>
        public LeadModel getLeadAppointmentAndConfirmationDetailsByLeadID(int leadId)
        {
            LeadModel leadModel;
            ErrorLogHandling eLog;
            try
            {
                // Only the id and the four flags are projected, so every other LeadModel member
                // keeps its default value in the result.
                var model = dataContext.Leads.Where(lead => lead.LeadID == leadId).Select(
                            lead => new LeadModel
                            {
                                LeadID = lead.LeadID,
                                IsConfirmation = lead.IsConfirmation,
                                IsAppointment = lead.IsAppointment,
                                IsAppointmentSpecification = lead.IsAppointmentSpecification,
                                IsFlexButton = lead.IsFlexButton

                            }
                        );
                // Returns null when no lead has this id. The other flags are filled only when the
                // row exists.
                leadModel = model.FirstOrDefault();
            }
            catch (Exception ex)
            {
                eLog = new ErrorLogHandling();
                eLog.SaveError("", "System", "LeadRepository/getLeadAppointmentAndConfirmationDetailsByLeadID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get get Lead Appointment And Confirmation Details By LeadID");
                throw ex;
            }
            return leadModel;
        }


    }
}
