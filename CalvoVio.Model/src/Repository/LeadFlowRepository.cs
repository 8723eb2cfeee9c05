/*
 * Stores and reads lead flow records through Entity Framework, mapping between the LeadFlow entity
 * and LeadFlowModel, and keeps two link tables (flex buttons and questionnaires) in step with a
 * flow. Reads skip rows whose IsDeleted flag is set and project straight to models inside the
 * query. Add and update take the link IDs as comma-separated strings on the model, parse them, and
 * stage link rows on the same dataContext, so a single SaveChanges writes a flow's changes and its
 * links together. Every method logs failures through ErrorLogHandling under its own tag and
 * rethrows, except entity validation failures in add and update, which are logged and reported as
 * 0 or false. User stamps come from SessionHelper.UserID.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.Helper;
using System.Data.Entity.Validation;
using CalvoVio.ErrorHanddling;


namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Builds on BaseRepository for LeadFlow over CalvoVioDBContext; the inherited dataContext,
    /// AddNew, Update, Delete, GetBy and GetifAny are used alongside direct DbSet queries.
    /// </summary>
    public class LeadFlowRepository : BaseRepository<LeadFlow, CalvoVioDBContext>, ILeadFlowRepository
    {
        /// <summary>
        /// Description     : This method is used to Get leadflow bu leadflow id
        /// </summary>
        /// <returns>LeadflowModel</returns>
        public LeadFlowModel GetLeadfowByLeadflowID(int LeadflowID)
        {
            try
            {
                // Returns null when the ID is unknown or the row is soft-deleted, since
                // FirstOrDefault finds nothing after the IsDeleted filter, so callers must check
                // for null before use.
                LeadFlowModel leadflowModel = dataContext.LeadFlows.Where(leadflow => leadflow.LeadFlowID == LeadflowID && leadflow.IsDeleted == false).Select(leadflow => new LeadFlowModel
                {
                    LeadFlowID = leadflow.LeadFlowID,
                    AppointmentVia = leadflow.AppointmentVia,
                    CreateAppointment = leadflow.CreateAppointment,
                    CreateQuote = leadflow.CreateQuote,
                    IsActive = leadflow.IsActive,
                    CreateRelation = leadflow.CreateRelation,
                    CreatedUser = leadflow.CreatedUser,
                    UpdatedUser = leadflow.UpdatedUser,
                    CreatedAt = leadflow.CreatedAt,
                    UpdatedAt = leadflow.UpdatedAt,
                    LeadFlowName = leadflow.LeadFlowName,
                    SendConfirmation = leadflow.SendConfirmation,
                    IsDeleted = leadflow.IsDeleted,
                    LeadFlowStatus = leadflow.LeadFlowStatus,
                    FlexButton = leadflow.FlexButton,
                }
                ).FirstOrDefault();

                return leadflowModel;
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace under this method's tag, then rethrows so the
                // caller still sees the failure.
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "LeadFlowRepository/GetLeadfowByLeadflowID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Leadfow By LeadflowID");
                throw ex;
            }
        }

        /// <summary>
        /// Description     : This method is used to Get all leadflow
        /// </summary>
        /// <returns>LeadflowModel</returns>
        public IList<LeadFlowModel> GetAllLeadFlows()
        {
            try
            {
                // The projection runs in the query and the result is sorted by LeadFlowName;
                // IsDeleted is not copied here, but the filter already limits results to undeleted
                // rows.
                List<LeadFlowModel> leadflows = dataContext.LeadFlows.Where(leadflow => leadflow.IsDeleted == false).Select(leadflow => new LeadFlowModel
                {
                    LeadFlowID = leadflow.LeadFlowID,
                    AppointmentVia = leadflow.AppointmentVia,
                    CreateAppointment = leadflow.CreateAppointment,
                    CreateQuote = leadflow.CreateQuote,
                    IsActive = leadflow.IsActive,
                    CreateRelation = leadflow.CreateRelation,
                    CreatedUser = leadflow.CreatedUser,
                    UpdatedUser = leadflow.UpdatedUser,
                    CreatedAt = leadflow.CreatedAt,
                    UpdatedAt = leadflow.UpdatedAt,
                    LeadFlowName = leadflow.LeadFlowName,
                    SendConfirmation = leadflow.SendConfirmation,
                    FlexButton = leadflow.FlexButton,
                    LeadFlowStatus = leadflow.LeadFlowStatus,

                }).OrderBy(w => w.LeadFlowName).ToList();

                return leadflows;
            }
            catch (Exception ex)
            {
                // Same log-then-rethrow handling as the single-flow lookup, under this method's
                // tag.
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "LeadFlowRepository/GetAllLeadFlows", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All LeadFlows");
                throw ex;
            }
        }

        /// <summary> 
        /// Description : This method is used add Leadflow !
        /// </summary>
        /// <param name="LeadFlowModel">This method accept leadflow model !</param>
        /// <returns>This method return added leadflow Id !</returns>
        public int AddLeadflow(LeadFlowModel leadFlowModel)
        {
            try
            {
                
                // Builds a new entity; CreatedUser and CreatedAt come from the session and the
                // clock rather than from the model, and IsDeleted always starts false.
                LeadFlow leadflowdl = new LeadFlow();
                leadflowdl.LeadFlowID = leadFlowModel.LeadFlowID;
                leadflowdl.AppointmentVia = leadFlowModel.AppointmentVia;
                leadflowdl.CreateAppointment = leadFlowModel.CreateAppointment;
                leadflowdl.CreateQuote = leadFlowModel.CreateQuote;
                // Stores true only when the model's IsActive equals true; any other value is
                // stored as false.
                if (leadFlowModel.IsActive !=false && leadFlowModel.IsActive == true)
                {
                    leadflowdl.IsActive = leadFlowModel.IsActive;
                }
                else
                {
                 leadflowdl.IsActive = false;
                }
               
                leadflowdl.CreateRelation = leadFlowModel.CreateRelation;
                leadflowdl.CreatedUser = SessionHelper.UserID;
                leadflowdl.CreatedAt= DateTime.Now;
                leadflowdl.LeadFlowName = leadFlowModel.LeadFlowName;
                leadflowdl.SendConfirmation =  leadFlowModel.SendConfirmation;
                leadflowdl.IsDeleted = false;
                leadflowdl.LeadFlowStatus = leadFlowModel.LeadFlowStatus;
                leadflowdl.FlexButton = leadFlowModel.FlexButton;
                // Hands the entity to the base repository before the link rows are staged; the
                // link rows below take the entity's LeadFlowID as it stands after this call.
                AddNew(leadflowdl);

                // Parses the comma-separated flex button IDs: a trailing comma is trimmed first,
                // so "3,7," gives "3" and "7", while an empty string or the literal text "null"
                // gives no IDs. The trimmed string is written back onto the caller's model.
                string[] flexButtonIDs = new string[] { };
                if (!string.IsNullOrEmpty(leadFlowModel.LeadFlowFlexButttonIDs) && leadFlowModel.LeadFlowFlexButttonIDs != "null")
                {
                    leadFlowModel.LeadFlowFlexButttonIDs = leadFlowModel.LeadFlowFlexButttonIDs.TrimEnd(',');
                    flexButtonIDs = leadFlowModel.LeadFlowFlexButttonIDs.Split(',');
                }

                foreach (string flexButtonID in flexButtonIDs)
                {
                    var leadflowFlexButton = new LeadFlowFlexButton();
                    leadflowFlexButton.LeadFlowID = leadflowdl.LeadFlowID;
                    // Convert.ToInt32 throws FormatException for a non-numeric or empty piece,
                    // such as the middle of "3,,7"; that lands in the general catch, is logged and
                    // rethrown, and SaveChanges is never reached.
                    leadflowFlexButton.FlexButtonID = Convert.ToInt32(flexButtonID);
                    dataContext.LeadFlowFlexButtons.Add(leadflowFlexButton);
                }

                // Questionnaire IDs follow the same parsing rules as the flex button IDs.
                string[] questionnaireIDs = new string[] { };
                if (!string.IsNullOrEmpty(leadFlowModel.LeadFlowQuestionnaireIDs) && leadFlowModel.LeadFlowQuestionnaireIDs != "null")
                {
                    leadFlowModel.LeadFlowQuestionnaireIDs = leadFlowModel.LeadFlowQuestionnaireIDs.TrimEnd(',');
                    questionnaireIDs = leadFlowModel.LeadFlowQuestionnaireIDs.Split(',');
                }

                foreach (string questionnaireID in questionnaireIDs)
                {
                    var leadflowQuestionnaire = new LeadFlowQuestionnaire();
                    // Each parsed ID becomes one link row for this flow, so an ID repeated in the
                    // string stages a repeated link row.
                    leadflowQuestionnaire.LeadFlowID = leadflowdl.LeadFlowID;
                    leadflowQuestionnaire.QuestionaryID = Convert.ToInt32(questionnaireID);
                    dataContext.LeadFlowQuestionnaires.Add(leadflowQuestionnaire);
                }

              
                // One SaveChanges writes all staged link rows at once, and the returned ID is read
                // after the save so it reflects any key the store generated.
                dataContext.SaveChanges();
                int LeadFlowID = leadflowdl.LeadFlowID;
                return LeadFlowID;
            }
            catch(DbEntityValidationException ex)
            {
                // Validation failures are turned into readable text naming the entity type, its
                // state and each failing property with its message, logged, and reported to the
                // caller as 0 instead of an exception, so callers must treat 0 as failure.
                string exceptionMsg = string.Empty;

                foreach (DbEntityValidationResult validationErrors in ex.EntityValidationErrors)
                {
                    exceptionMsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (DbValidationError validationError in validationErrors.ValidationErrors)
                    {
                        exceptionMsg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "LeadFlowRepository/AddLeadflowk", ex.StackTrace.ToString(), ex.Message.ToString(), exceptionMsg);
                return 0;
            }
            catch (Exception ex)
            {
                // Any other failure, including unparseable IDs in the lists, is logged and
                // rethrown.
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "LeadFlowRepository/AddLeadflowk", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add Leadflowk");
                throw ex;
            }
        }

        /// <summary>
        /// Description : This method is used to update leadflow !
        /// </summary>
        /// <param name="LeadFlowModel">This method accept leadflow model !</param>
        /// <returns>This method return true or false !</returns>
        public bool UpdateLeadFlow(LeadFlowModel leadFlowModel)
        {
            try
            {
                // Loads the row by ID without the IsDeleted filter, so soft-deleted rows can be
                // updated too. If no row matches, leadflow is null and the first assignment throws
                // NullReferenceException, which the general catch logs and rethrows.
                LeadFlow leadflow = dataContext.LeadFlows.FirstOrDefault(taskobj => taskobj.LeadFlowID == leadFlowModel.LeadFlowID);
                {
                    leadflow.LeadFlowID = leadFlowModel.LeadFlowID;
                    leadflow.AppointmentVia = leadFlowModel.AppointmentVia;
                    leadflow.CreateAppointment = leadFlowModel.CreateAppointment;
                    leadflow.CreateQuote = leadFlowModel.CreateQuote;
                    // Unlike AddLeadflow, IsActive and IsDeleted are copied from the model as
                    // given, and CreatedAt is also taken from the model, so the caller must send
                    // the original creation time back or it is overwritten.
                    leadflow.IsActive = leadFlowModel.IsActive;
                    leadflow.CreateRelation = leadFlowModel.CreateRelation;
                    leadflow.UpdatedUser = SessionHelper.UserID;
                    leadflow.CreatedAt = leadFlowModel.CreatedAt;
                    leadflow.UpdatedAt = DateTime.Now;
                    leadflow.LeadFlowName = leadFlowModel.LeadFlowName;
                    leadflow.SendConfirmation = leadFlowModel.SendConfirmation;
                    leadflow.IsDeleted = leadFlowModel.IsDeleted;
                    leadflow.LeadFlowStatus = leadFlowModel.LeadFlowStatus;
                    leadflow.FlexButton = leadFlowModel.FlexButton;
                    // Marks the entity for update through the base repository; the link changes
                    // below are staged on the same context.
                    Update(leadflow);

                    string[] flexButtonIDs = new string[] { };
                    if (!string.IsNullOrEmpty(leadFlowModel.LeadFlowFlexButttonIDs) && leadFlowModel.LeadFlowFlexButttonIDs != "null")
                    {
                        leadFlowModel.LeadFlowFlexButttonIDs = leadFlowModel.LeadFlowFlexButttonIDs.TrimEnd(',');
                        flexButtonIDs = leadFlowModel.LeadFlowFlexButttonIDs.Split(',');
                    }

                    // Replaces links wholesale: every existing flex button link for this flow is
                    // removed, then one row per parsed ID is added. An empty or "null" ID string
                    // therefore clears all flex button links.
                    List<LeadFlowFlexButton> LeadFlowFlexButtonIDsList = dataContext.LeadFlowFlexButtons.Where(at => at.LeadFlowID == leadFlowModel.LeadFlowID).ToList();
                    foreach (LeadFlowFlexButton at in LeadFlowFlexButtonIDsList)
                    {
                        dataContext.LeadFlowFlexButtons.Remove(at);
                    }

                    foreach (string flexButtonID in flexButtonIDs)
                    {
                        var leadflowFlexButton = new LeadFlowFlexButton();
                        leadflowFlexButton.LeadFlowID = leadflow.LeadFlowID;
                        // Unparseable pieces throw here exactly as in AddLeadflow, before anything
                        // is saved.
                        leadflowFlexButton.FlexButtonID = Convert.ToInt32(flexButtonID);
                        dataContext.LeadFlowFlexButtons.Add(leadflowFlexButton);
                    }

                    string[] questionnaireIDs = new string[] { };
                    if (!string.IsNullOrEmpty(leadFlowModel.LeadFlowQuestionnaireIDs) && leadFlowModel.LeadFlowQuestionnaireIDs != "null")
                    {
                        leadFlowModel.LeadFlowQuestionnaireIDs = leadFlowModel.LeadFlowQuestionnaireIDs.TrimEnd(',');
                        questionnaireIDs = leadFlowModel.LeadFlowQuestionnaireIDs.Split(',');
                    }

                    // Questionnaire links are replaced the same way; removals and additions stay
                    // pending until the SaveChanges below.
                    List<LeadFlowQuestionnaire> LeadFlowQuestionnairesList = dataContext.LeadFlowQuestionnaires.Where(at => at.LeadFlowID == leadFlowModel.LeadFlowID).ToList();
                    foreach (LeadFlowQuestionnaire at in LeadFlowQuestionnairesList)
                    {
                        dataContext.LeadFlowQuestionnaires.Remove(at);
                    }

                    foreach (string questionnaireID in questionnaireIDs)
                    {
                        var leadflowQuestionnaire = new LeadFlowQuestionnaire();
                        leadflowQuestionnaire.LeadFlowID = leadflow.LeadFlowID;
                        leadflowQuestionnaire.QuestionaryID = Convert.ToInt32(questionnaireID);
                        dataContext.LeadFlowQuestionnaires.Add(leadflowQuestionnaire);
                    }

                    // A single save commits the field changes and both link replacements together.
                    dataContext.SaveChanges();
                }
                return true;
            } 
            catch (DbEntityValidationException ex)
            {
                // As in AddLeadflow, validation errors are formatted and logged, and the caller
                // gets false instead of an exception.
                string exceptionMsg = string.Empty;

                foreach (DbEntityValidationResult validationErrors in ex.EntityValidationErrors)
                {
                    exceptionMsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (DbValidationError validationError in validationErrors.ValidationErrors)
                    {
                        exceptionMsg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "LeadFlowRepository/UpdateLeadFlow", ex.StackTrace.ToString(), ex.Message.ToString(), exceptionMsg);
                return false;
            }
            catch (Exception ex)
            {
                // Other failures, including a missing row or bad IDs, are logged and rethrown
                // rather than returned as false.
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "LeadFlowRepository/UpdateLeadFlow", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update LeadFlow");
                throw ex;
            }
        }
        /// <summary>
        /// Description : This method is used delete leadflow !
        /// </summary>
        /// <param name="leadFlowID">This method accept leadflowID!</param>
        /// <returns>This method return true or false !</returns>
        public bool DeleteLeadFlow(int leadFlowID)
        {
            try
            { 
                // Looks the flow up through the base repository and builds the query for leads
                // that point to it.
                LeadFlow leadflow = GetBy(wf => wf.LeadFlowID == leadFlowID);
                var leads = dataContext.Leads.Where(l => l.LeadFlowID == leadFlowID);
                // Only a found flow is passed to Delete and yields true; when no flow matched the
                // ID the method returns false.
                if (leadflow != null && leads!=null)
                {
                    Delete(leadflow);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any exception from the lookup or the delete is logged under this method's tag
                // and rethrown.
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "LeadFlowRepository/DeleteLeadFlow", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete LeadFlow");
                throw ex;
            }
        }
        /// <summary>
        /// Description : This method is used check leadflow exists or not !
        /// </summary>
        /// <param name="leadFlowID">This method accept leadflowID!</param>
        /// <param name="name">This method accept leadflow name!</param>
        /// <returns>This method return true or false !</returns>
        public bool IsLeadFlowExists(int leadFlowID, string name)
        {
            try
            {
                // True when another undeleted flow already uses this name. The flow's own ID is
                // excluded so an update that keeps its name is not flagged: with flows 5 and 8
                // both named "Web", checking (5, "Web") finds flow 8 and returns true, while if
                // only flow 5 has that name the same check returns false.
                return GetifAny(r => r.LeadFlowID != leadFlowID && r.LeadFlowName == name && r.IsDeleted == false);
           }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "LeadFlowRepository/IsLeadFlowExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is LeadFlow Exists");
                throw ex;
            }
        }

        /// <summary>
        /// Description     : This method is used to Get all active leadflows
        /// </summary>
        /// <returns>LeadflowModel</returns>
        public IList<LeadFlowModel> GetAllActiveLeadFlows()
        {
            try
            {
                // Same projection and name ordering as GetAllLeadFlows, further limited to rows
                // whose IsActive is true.
                List<LeadFlowModel> leadflows = dataContext.LeadFlows.Where(leadflow => leadflow.IsDeleted == false && leadflow.IsActive == true).Select(leadflow => new LeadFlowModel
                {
                    LeadFlowID = leadflow.LeadFlowID,
                    AppointmentVia = leadflow.AppointmentVia,
                    CreateAppointment = leadflow.CreateAppointment,
                    CreateQuote = leadflow.CreateQuote,
                    IsActive = leadflow.IsActive,
                    CreateRelation = leadflow.CreateRelation,
                    CreatedUser = leadflow.CreatedUser,
                    UpdatedUser = leadflow.UpdatedUser,
                    CreatedAt = leadflow.CreatedAt,
                    UpdatedAt = leadflow.UpdatedAt,
                    LeadFlowName = leadflow.LeadFlowName,
                    SendConfirmation = leadflow.SendConfirmation,
                    FlexButton = leadflow.FlexButton,
                    LeadFlowStatus = leadflow.LeadFlowStatus,

                }).OrderBy(w => w.LeadFlowName).ToList();

                return leadflows;
            }
            catch (Exception ex)
            {
                // Logged under this method's tag and rethrown, like the other read methods.
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "LeadFlowRepository/GetAllActiveLeadFlows", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Active LeadFlows");
                throw ex;
            }
        }
    }
}
