/*
 * Reads, inserts, updates and deletes Flowmailer output records, mostly through stored procedures
 * run on the dataContext inherited from BaseRepository. The two read methods map each returned
 * entity field by field into a WorkflowOutputRecordsFlowmailerModel and sort the list by
 * SecurityKeyID. The write methods pass model values as positional @pN parameters and then call
 * SaveChanges on the same context. Delete is the only method that uses the base class's GetBy and
 * Delete rather than a procedure. Failures are logged through ErrorLogHandling.SaveError, though
 * not in every catch block, and then rethrown, except that a validation failure during an insert
 * returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Entity.Validation;
using System.Data.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.DAL;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.Repository;
using CalvoVio.ErrorHanddling;
using CalvoVio.DAL.Entity;
using CalvoVio.Model;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Builds on BaseRepository over the WorkflowOutputRecordsFlowmailer entity and
    /// CalvoVioDBContext, which supplies dataContext, GetBy and Delete to the methods below.
    /// </summary>
    public class WorkflowOutputRecordsFlowmailerRepository : BaseRepository<WorkflowOutputRecordsFlowmailer, CalvoVioDBContext>, IWorkflowOutputRecordsFlowmailerRepository
    {
        /// <summary>
        /// Get All WorkflowOutput Records Flowmailers 
        /// </summary>
        /// <returns></returns>
        public IList<WorkflowOutputRecordsFlowmailerModel> GetAllWorkflowOutputRecordsFlowmailers()
        {

            try
            {
                List<WorkflowOutputRecordsFlowmailerModel> model;
                {
                    // DbSet.SqlQuery materialises the procedure's rows as
                    // WorkflowOutputRecordsFlowmailer entities, so the procedure's result columns
                    // must match the entity's mapped properties. The Select, OrderBy and ToList
                    // that follow run in memory over those rows, so sorting happens here rather
                    // than in SQL, and rows come back tracked by the context because AsNoTracking
                    // is not used.
                    model = dataContext.WorkflowOutputRecordsFlowmailer.SqlQuery("dbo.GetAllWorkflowOutputRecordsFlowmailers").Select(workflowOutputRecordFlowmailer => new WorkflowOutputRecordsFlowmailerModel
                    {
                        WorkflowOutputRecordsFlowmailerID = workflowOutputRecordFlowmailer.WorkflowOutputRecordsFlowmailerID,
                        WorkflowTaskStepType = workflowOutputRecordFlowmailer.WorkflowTaskStepType,
                        SecurityKeyID = workflowOutputRecordFlowmailer.SecurityKeyID,
                        MessageType = workflowOutputRecordFlowmailer.MessageType,
                        SenderPhone = workflowOutputRecordFlowmailer.SenderPhone,
                        RecipientPhone = workflowOutputRecordFlowmailer.RecipientPhone,
                        SenderAddress = workflowOutputRecordFlowmailer.SenderAddress,
                        RecipientAddress = workflowOutputRecordFlowmailer.RecipientAddress,
                        Subject = workflowOutputRecordFlowmailer.Subject,
                        KeyField = workflowOutputRecordFlowmailer.KeyField,
                        KeyValue = workflowOutputRecordFlowmailer.KeyValue,
                        HTMLBody = workflowOutputRecordFlowmailer.HTMLBody,
                        Attachments = workflowOutputRecordFlowmailer.Attachments,
                        Headers = workflowOutputRecordFlowmailer.Headers,
                        ContentData = workflowOutputRecordFlowmailer.ContentData,
                        Text = workflowOutputRecordFlowmailer.Text,
                        EmailTemplateID = workflowOutputRecordFlowmailer.EmailTemplateID,
                        IsDeleted = workflowOutputRecordFlowmailer.IsDeleted,
                        CreatedUser = workflowOutputRecordFlowmailer.CreatedUser,
                        UpdatedUser = workflowOutputRecordFlowmailer.UpdatedUser,
                        CreatedAt = workflowOutputRecordFlowmailer.CreatedAt,
                        UpdatedAt = workflowOutputRecordFlowmailer.UpdatedAt,
                        DeletedAt = workflowOutputRecordFlowmailer.DeletedAt,
                        DeletedUser = workflowOutputRecordFlowmailer.DeletedUser,
                        JSONRequest = workflowOutputRecordFlowmailer.JSONRequest,
                        FlowmailerMessageID = workflowOutputRecordFlowmailer.FlowmailerMessageID,
                        InteractionID = workflowOutputRecordFlowmailer.InteractionID,
                        IsProcessed = workflowOutputRecordFlowmailer.IsProcessed
                    }).OrderBy(w => w.SecurityKeyID).ToList();

                }
                // An empty result set from the procedure yields an empty list, not null.
                return model;

            }
            catch (Exception ex)
            {
                ErrorLogHandling eh = new ErrorLogHandling();
                // Records the stack trace and message under this method's source label before the
                // exception goes back to the caller, so callers still see the failure.
                eh.SaveError("", "System", "WorkflowOutputRecordsFlowmailerRepository/GetAllWorkflowOutputRecordsFlowmailers", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All WorkflowOutputRecordsFlowmailer");
                throw ex;
            }
        }
        /// <summary>
        /// Get All WorkflowOutput Records Flowmailers by is Proceed false
        /// </summary>
        /// <returns></returns>
        public List<WorkflowOutputRecordsFlowmailerModel> GetAllWorkflowOutputRecordsFlowmailerByIsProceed()
        {

            try
            {
                List<WorkflowOutputRecordsFlowmailerModel> model;
                {
                    // Which rows come back is decided entirely by the stored procedure, since no
                    // filter is applied here; the field mapping and the SecurityKeyID ordering are
                    // the same as in GetAllWorkflowOutputRecordsFlowmailers.
                    model = dataContext.WorkflowOutputRecordsFlowmailer.SqlQuery("dbo.GetAllWorkflowOutputRecordsFlowmailerByIsProceed").Select(security => new WorkflowOutputRecordsFlowmailerModel

                    {
                        WorkflowOutputRecordsFlowmailerID = security.WorkflowOutputRecordsFlowmailerID,
                        WorkflowTaskStepType = security.WorkflowTaskStepType,
                        SecurityKeyID = security.SecurityKeyID,
                        MessageType = security.MessageType,
                        SenderPhone = security.SenderPhone,
                        RecipientPhone = security.RecipientPhone,
                        SenderAddress = security.SenderAddress,
                        RecipientAddress = security.RecipientAddress,
                        Subject = security.Subject,
                        KeyField = security.KeyField,
                        KeyValue = security.KeyValue,
                        HTMLBody = security.HTMLBody,
                        Attachments = security.Attachments,
                        Headers = security.Headers,
                        ContentData = security.ContentData,
                        Text = security.Text,
                        EmailTemplateID = security.EmailTemplateID,
                        IsDeleted = security.IsDeleted,
                        CreatedUser = security.CreatedUser,
                        UpdatedUser = security.UpdatedUser,
                        CreatedAt = security.CreatedAt,
                        UpdatedAt = security.UpdatedAt,
                        DeletedAt = security.DeletedAt,
                        DeletedUser = security.DeletedUser,
                        IsProcessed = security.IsProcessed,
                        JSONRequest = security.JSONRequest,
                        FlowmailerMessageID = security.FlowmailerMessageID,
                        InteractionID = security.InteractionID
                    }).OrderBy(w => w.SecurityKeyID).ToList();

                }
                return model;

            }
            catch (Exception ex)
            {
                ErrorLogHandling eh = new ErrorLogHandling();
                // Logs under the source label
                // "WorkflowOutputRecordsFlowmailerRepository/GetAllWorkflowOutputRecordsFlowmailers",
                // so a search of the log by that name also finds failures from this method.
                eh.SaveError("", "System", "WorkflowOutputRecordsFlowmailerRepository/GetAllWorkflowOutputRecordsFlowmailers", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get WorkflowOutputRecordsFlowmailer by ID");
                throw ex;
            }
        }

        /// <summary>
        /// Add New WorkflowOutput Records Flowmailer
        /// </summary>
        /// <param name="workflowOutputRecordsFlowmailerModel"></param>
        /// <returns></returns>
        public bool AddNewWorkflowOutputRecordsFlowmailer(WorkflowOutputRecordsFlowmailerModel workflowOutputRecordsFlowmailerModel)
        {
            try
            {
                // Binds twenty-two values to @p0 through @p21 strictly by position: for example
                // @p0 is WorkflowTaskStepType, @p1 SecurityKeyID and @p21 WorkflowTaskRecordID.
                // Adding, removing or reordering an argument shifts every later value into the
                // wrong procedure parameter. JSONRequest, FlowmailerMessageID, UpdatedUser,
                // UpdatedAt, DeletedAt and DeletedUser are not sent at insert time.
                dataContext.Database.ExecuteSqlCommand("dbo.AddWorkflowOutputRecordFlowmailer @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,@p17,@p18,@p19,@p20,@p21",
                    workflowOutputRecordsFlowmailerModel.WorkflowTaskStepType, workflowOutputRecordsFlowmailerModel.SecurityKeyID, workflowOutputRecordsFlowmailerModel.MessageType, workflowOutputRecordsFlowmailerModel.SenderPhone,
                     workflowOutputRecordsFlowmailerModel.RecipientPhone, workflowOutputRecordsFlowmailerModel.SenderAddress, workflowOutputRecordsFlowmailerModel.RecipientAddress, workflowOutputRecordsFlowmailerModel.Subject, workflowOutputRecordsFlowmailerModel.KeyField, workflowOutputRecordsFlowmailerModel.KeyValue,
                    workflowOutputRecordsFlowmailerModel.HTMLBody, workflowOutputRecordsFlowmailerModel.Attachments, workflowOutputRecordsFlowmailerModel.Headers, workflowOutputRecordsFlowmailerModel.ContentData, workflowOutputRecordsFlowmailerModel.Text, workflowOutputRecordsFlowmailerModel.EmailTemplateID,
                    workflowOutputRecordsFlowmailerModel.IsDeleted, workflowOutputRecordsFlowmailerModel.CreatedUser, workflowOutputRecordsFlowmailerModel.CreatedAt, workflowOutputRecordsFlowmailerModel.IsProcessed, workflowOutputRecordsFlowmailerModel.InteractionID, workflowOutputRecordsFlowmailerModel.WorkflowTaskRecordID);
                // ExecuteSqlCommand has already run the insert by this point. SaveChanges only
                // writes whatever the context is tracking, and it is where a
                // DbEntityValidationException from those tracked entities would be raised.
                dataContext.SaveChanges();

                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                // Builds a readable message per failing entity, such as a header naming the entity
                // type and its state followed by lines like - Property: "Subject", Error: "...".
                string error = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    error = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        error += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling eh = new ErrorLogHandling();
                eh.SaveError("", "System", "WorkflowOutputRecordsNavisionRepository/ADDWorkflowOutputRecordERP", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), error);
                // Validation failures are reported as false and not thrown, so a caller has to
                // check the return value. Any other exception still propagates from the catch
                // block below.
                return false;
            }

            catch (Exception ex)
            {
                ErrorLogHandling eh = new ErrorLogHandling();
                // Other errors are logged with an empty detail string before being rethrown.
                eh.SaveError("", "System", "WorkflowOutputRecordsNavisionRepository/ADDWorkflowOutputRecordERP", ex.StackTrace.ToString(), ex.Message.ToString(), "");
                throw ex;
            }
        }

        /// <summary>
        /// Update WorkflowOutput Records Flowmailer
        /// </summary>
        /// <param name="workflowOutputRecordsFlowmailerModel"></param>
        /// <returns></returns>
        public bool UpdateWorkflowOutputRecordsFlowmailer(WorkflowOutputRecordsFlowmailerModel workflowOutputRecordsFlowmailerModel)
        {
            try
            {
                // Sends only three values, in this order: the record ID as @p0, JSONRequest as @p1
                // and FlowmailerMessageID as @p2. The procedure's name suggests it stores these on
                // the record identified by @p0.
                dataContext.Database.ExecuteSqlCommand("dbo.UpdateWorkflowOutputRecordsFlowmailerForMessageId @p0, @p1,@p2", workflowOutputRecordsFlowmailerModel.WorkflowOutputRecordsFlowmailerID, workflowOutputRecordsFlowmailerModel.JSONRequest, workflowOutputRecordsFlowmailerModel.FlowmailerMessageID);
                dataContext.SaveChanges();
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                string error = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    error = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        error += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling eh = new ErrorLogHandling();
                eh.SaveError("", "System", "WorkflowOutputRecordsFlowmailerRepository/UpdateWorkflowOutputRecordsFlowmailer", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), error);

                // A validation failure is logged and rethrown here, unlike the insert method,
                // which returns false.
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Non-validation exceptions are rethrown without being logged.
                throw ex;
            }
        }

        /// <summary>
        /// Delete WorkflowOutput Records Flowmailer
        /// </summary>
        /// <param name="workflowOutputRecordsFlowmailerID"></param>
        /// <returns></returns>
        public bool DeleteWorkflowOutputRecordsFlowmailer(int workflowOutputRecordsFlowmailerID)
        {
            try
            {
                // GetBy comes from BaseRepository and looks up the record by its primary key value
                // through the predicate.
                var model = GetBy(wf => wf.WorkflowOutputRecordsFlowmailerID == workflowOutputRecordsFlowmailerID);
                // A missing record is reported as false rather than an exception, so deleting an
                // ID twice returns true and then false.
                if (model != null)
                {
                    // Removal is done by BaseRepository's Delete, so no stored procedure is
                    // involved here.
                    Delete(model);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling eh = new ErrorLogHandling();
                eh.SaveError("", "System", "WorkflowOutputRecordsFlowmailerRepository/DeleteWorkflowOutputRecordsFlowmailer", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete WorkflowOutputRecordsFlowmailer");
                throw ex;
            }
        }

        public bool UpdateWorkflowOutputRecordsFlowmailerIsProceed(int wiorkflowOutputRecordsFlowmailerID)
        {
            try
            {
                dataContext.Database.ExecuteSqlCommand("dbo.UpdateWorkflowOutputRecordsFlowmailer @p0", wiorkflowOutputRecordsFlowmailerID);
                dataContext.SaveChanges();
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                string error = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    error = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        error += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling eh = new ErrorLogHandling();
                // Logged under the same source label as UpdateWorkflowOutputRecordsFlowmailer, so
                // log entries from the two methods carry the same name.
                eh.SaveError("", "System", "WorkflowOutputRecordsFlowmailerRepository/UpdateWorkflowOutputRecordsFlowmailer", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), error);

                throw dbEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs the procedure with the given ID and reads the first column of the first row as a
        /// string to decide the result.
        /// </summary>
        public bool GetWorkflowOutputRecordsFlowmailerByInteractionIDForBadRequest(int wiorkflowOutputRecordsFlowmailerID)
        {
            try
            {
                var query = "exec  dbo.GetWorkflowOutputRecordsFlowmailerByInteractionIDForBadRequest @p0";
                // FirstOrDefault returns null both when the procedure returns no rows and when the
                // first value is NULL.
                string model = dataContext.Database.SqlQuery<string>(query, wiorkflowOutputRecordsFlowmailerID).FirstOrDefault();
                // Only a null result gives true. "NotProcessed" gives false, and so does any other
                // string, for example "Processed".
                if (model == null)
                    return true;

                else if (model == "NotProcessed")
                    return false;
                else
                    return false;
            }
            catch (DbEntityValidationException dbEx)
            {
                string error = string.Empty; 
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    error = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        error += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling eh = new ErrorLogHandling();
                eh.SaveError("", "System", "WorkflowOutputRecordsFlowmailerRepository/GetWorkflowOutputRecordsFlowmailerByInteractionIDForBadRequest", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), error);
                // Logged with the per-property validation detail, then rethrown to the caller.
                throw dbEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
