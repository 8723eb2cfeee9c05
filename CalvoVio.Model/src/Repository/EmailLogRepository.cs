/*
 * Reads, creates, updates, deletes and flags email log rows through the Entity Framework context
 * it inherits, copying each EmailLog entity into an EmailLogModel DTO field by field. Some reads
 * query dataContext.EmailLogs with LINQ; others run stored procedures through SqlQuery and then
 * project and sort the returned entities in memory. Read methods record a failure with
 * ErrorLogHandling and then rethrow it. Write methods record the failure and return 0 or false
 * instead. AddNewEmailLog saves the log row before its attachments, so that the generated ID can
 * be written into each attachment before the attachment repository stores it.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Gets dataContext and the AddNew, Update, Delete and GetBy helpers from BaseRepository, typed
    /// here to the EmailLog entity and CalvoVioDBContext.
    /// </summary>
    public class EmailLogRepository : BaseRepository<EmailLog, CalvoVioDBContext>, IEmailLogRepository
    {
        /// <summary>
        /// Get EmailLog by EmailLogID
        /// </summary>
        public EmailLogModel GetEmailLogByEmailLogID(int emailLogId)
        {
            try
            {
                // Where and Select are built into one query, so the database filters by ID and
                // returns only the projected columns. FirstOrDefault gives null when no row has
                // this ID, so callers must check for null.
                EmailLogModel returnRecord = dataContext.EmailLogs.Where(emaillog => emaillog.EmailLogID == emailLogId).Select(emaillog => new EmailLogModel
                {
                    EmailLogID = emaillog.EmailLogID,
                    EmailTemplateID = emaillog.EmailTemplateID,
                    SecurityKeyID = emaillog.SecurityKeyID,
                    KeyField = emaillog.KeyField,
                    KeyValue = emaillog.KeyValue,
                    PlaceholderDetails = emaillog.PlaceholderDetails,
                    FromEmail = emaillog.FromEmail,
                    ToEmail = emaillog.ToEmail,
                    CC = emaillog.CC,
                    BCC = emaillog.BCC,
                    Subject = emaillog.Subject,
                    Body = emaillog.Body,
                    TextBody = emaillog.TextBody,
                    IsProcessed = emaillog.IsProcessed,
                    CreatedAt = emaillog.CreatedAt,
                    CreatedUser = emaillog.CreatedUser,
                    UpdatedAt = emaillog.UpdatedAt,
                    UpdatedUser = emaillog.UpdatedUser,
                    ProcessedAt = emaillog.ProcessedAt
                }).FirstOrDefault();

                return returnRecord;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                // The empty first argument and the "System" user are passed the same way in every
                // SaveError call in this class; the last argument is the free-text detail.
                objError.SaveError("", "System", "EmailLogRepository/GetEmailLogByEmailLogID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetEmailLogByEmailLogID");
                // Rethrowing after logging means a read failure reaches the caller as an exception
                // rather than as a null or empty result.
                throw ex;
            }
        }

        /// <summary>
        /// Get list all email log
        /// </summary>
        public IList<EmailLogModel> GetAllEmailLog()
        {
            try
            {
                // The stored procedure gets "ALL" as its only parameter, bound as @p0. SqlQuery
                // returns materialized EmailLog entities, so the Select and the ascending OrderBy
                // on EmailLogID run in memory, whatever order the procedure returns.
                List<EmailLogModel> returnRecord = dataContext.EmailLogs.SqlQuery("GetEmailLogsByFlag @p0","ALL").Select(emaillog => new EmailLogModel
                {
                    EmailLogID = emaillog.EmailLogID,
                    EmailTemplateID = emaillog.EmailTemplateID,
                    SecurityKeyID = emaillog.SecurityKeyID,
                    KeyField = emaillog.KeyField,
                    KeyValue = emaillog.KeyValue,
                    PlaceholderDetails = emaillog.PlaceholderDetails,
                    FromEmail = emaillog.FromEmail,
                    ToEmail = emaillog.ToEmail,
                    CC = emaillog.CC,
                    BCC = emaillog.BCC,
                    Subject = emaillog.Subject,
                    Body = emaillog.Body,
                    TextBody = emaillog.TextBody,
                    IsProcessed = emaillog.IsProcessed,
                    CreatedAt = emaillog.CreatedAt,
                    CreatedUser = emaillog.CreatedUser,
                    UpdatedAt = emaillog.UpdatedAt,
                    UpdatedUser = emaillog.UpdatedUser,
                    ProcessedAt = emaillog.ProcessedAt
                }).OrderBy(el=>el.EmailLogID).ToList();

                return (returnRecord);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailLogRepository/GetAllEmailLog", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllEmailLog");
                throw ex;
            }
        }

        /// <summary>
        /// Add New Email Log
        /// </summary>
        public int AddNewEmailLog(EmailLogModel emailLogModel, IList<EmailLogAttachmentModel> emailLogAttachmentList)
        {
            try
            {
                // EmailLogID is not copied from the model. It is read back from this entity after
                // SaveChanges at the end, so it must be filled in by the save.
                EmailLog objEmailLog = new EmailLog();
                objEmailLog.EmailTemplateID = emailLogModel.EmailTemplateID;
                objEmailLog.SecurityKeyID = emailLogModel.SecurityKeyID;
                objEmailLog.KeyField = emailLogModel.KeyField;
                objEmailLog.KeyValue = emailLogModel.KeyValue;
                objEmailLog.PlaceholderDetails = emailLogModel.PlaceholderDetails;
                objEmailLog.FromEmail = emailLogModel.FromEmail;
                objEmailLog.ToEmail = emailLogModel.ToEmail;
                objEmailLog.CC = emailLogModel.CC;
                objEmailLog.BCC = emailLogModel.BCC;
                objEmailLog.Subject = emailLogModel.Subject;
                objEmailLog.Body = emailLogModel.Body;
                objEmailLog.TextBody = emailLogModel.TextBody;
                objEmailLog.IsProcessed = emailLogModel.IsProcessed;
                objEmailLog.CreatedUser = emailLogModel.CreatedUser;
                // CreatedAt comes from the local server clock and not from the model. ProcessedAt
                // starts as null even when the model's IsProcessed is true.
                objEmailLog.CreatedAt = DateTime.Now;
                objEmailLog.ProcessedAt = null;

                AddNew(objEmailLog);
                // Saving here, before the attachment loop, is what puts the stored EmailLogID on
                // objEmailLog. Without this save, every attachment would be given the unsaved ID
                // value.
                dataContext.SaveChanges();

                //Email Log Attachment add
                IEmailLogAttachmentRepository emailLogAttachmentRepository = new EmailLogAttachmentRepository();

                // An empty list just skips the loop and the new ID is returned. A null list throws
                // here and ends in the general catch, which returns 0 even though the log row is
                // already saved.
                foreach (EmailLogAttachmentModel emailLogAttachment in emailLogAttachmentList)
                {
                    // This writes the new ID into the caller's own attachment model objects, so
                    // the caller sees the change after the call.
                    emailLogAttachment.EmailLogID = objEmailLog.EmailLogID;
                    emailLogAttachmentRepository.AddNewEmailLogAttachment(emailLogAttachment);
                }

                // A positive return value is the new row's ID. Both catch blocks below return 0,
                // and callers use that value to tell that the add failed.
                return objEmailLog.EmailLogID;
            }
            catch (DbEntityValidationException exceptionValidation)
            {
                // Builds a readable detail text from the entity type name, the entity's tracked
                // state and each property error. For example: a header line, then "- Property:
                // \"ToEmail\", Error: \"...\"" on a new line for each error. The text goes to
                // SaveError as the detail argument.
                string result = string.Empty;
                foreach (var failure in exceptionValidation.EntityValidationErrors)
                {
                    result = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    failure.Entry.Entity.GetType().Name, failure.Entry.State);

                    foreach (var error in failure.ValidationErrors)
                    {
                        result += Environment.NewLine +
                        string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        error.PropertyName, error.ErrorMessage);
                    }
                }

                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailLogRepository/AddNewEmailLog", exceptionValidation.StackTrace.ToString(), exceptionValidation.Message.ToString(), result);
                // Validation failures are logged and not rethrown, so the caller sees only the 0
                // result.
                return 0;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailLogRepository/AddNewEmailLog", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at AddNewEmailLog");
                return 0;
            }
        }

        /// <summary>
        /// Update email log
        /// </summary>
        public bool UpdateEmailLog(EmailLogModel emailLogModel)
        {
            try
            {
                // If no row has the model's EmailLogID, this gives null and the next assignment
                // throws. The general catch then returns false.
                EmailLog objEmailLogResult = dataContext.EmailLogs.Where(elobj => elobj.EmailLogID == emailLogModel.EmailLogID).FirstOrDefault();

                // Every editable column is overwritten from the model, including with nulls.
                // Callers must pass a fully populated model, not only the fields they want to
                // change.
                objEmailLogResult.EmailTemplateID = emailLogModel.EmailTemplateID;
                objEmailLogResult.SecurityKeyID = emailLogModel.SecurityKeyID;
                objEmailLogResult.KeyField = emailLogModel.KeyField;
                objEmailLogResult.KeyValue = emailLogModel.KeyValue;
                objEmailLogResult.PlaceholderDetails = emailLogModel.PlaceholderDetails;
                objEmailLogResult.FromEmail = emailLogModel.FromEmail;
                objEmailLogResult.ToEmail = emailLogModel.ToEmail;
                objEmailLogResult.CC = emailLogModel.CC;
                objEmailLogResult.BCC = emailLogModel.BCC;
                objEmailLogResult.Subject = emailLogModel.Subject;
                objEmailLogResult.Body = emailLogModel.Body;
                objEmailLogResult.TextBody = emailLogModel.TextBody;
                objEmailLogResult.IsProcessed = emailLogModel.IsProcessed;
                objEmailLogResult.UpdatedUser = emailLogModel.UpdatedUser;
                // UpdatedAt comes from the local server clock. CreatedAt and CreatedUser are not
                // touched, so the creation audit data survives updates.
                objEmailLogResult.UpdatedAt = DateTime.Now;
                // ProcessedAt keeps its stored value, so any value in the model is ignored. Only
                // UpdateEmailLogIsProcessed sets ProcessedAt.
                objEmailLogResult.ProcessedAt = objEmailLogResult.ProcessedAt;

                // Update marks the loaded entity through the base repository, and SaveChanges then
                // writes it. The method returns true only after the save completes without an
                // exception.
                Update(objEmailLogResult);
                dataContext.SaveChanges();
                return true;
            }
            catch (DbEntityValidationException exceptionValidation)
            {
                string result = string.Empty;
                foreach (var failure in exceptionValidation.EntityValidationErrors)
                {
                    result = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    failure.Entry.Entity.GetType().Name, failure.Entry.State);

                    foreach (var error in failure.ValidationErrors)
                    {
                        result += Environment.NewLine +
                        string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        error.PropertyName, error.ErrorMessage);
                    }
                }

                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailLogRepository/UpdateEmailLog", exceptionValidation.StackTrace.ToString(), exceptionValidation.Message.ToString(), result);
                // As in AddNewEmailLog, validation errors are logged with their per-property
                // detail and reported to the caller only as false.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailLogRepository/UpdateEmailLog", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateEmailLog");
                return false;
            }
        }

        /// <summary>
        /// Delete email log
        /// </summary>
        public bool DeleteEmailLog(int emailLogId)
        {
            try
            {
                // GetBy takes a predicate and gives null when no row matches. An ID that does not
                // exist therefore returns false without any exception or log entry.
                EmailLog objGroup = GetBy(wf => wf.EmailLogID == emailLogId);
                if (objGroup != null)
                {
                    // No SaveChanges call follows here, unlike the other write methods. True means
                    // only that Delete returned without throwing.
                    Delete(objGroup);
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "GroupRepository/DeleteEmailLog", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Email Log");
                return false;
            }
        }

        /// <summary>
        /// Get email log by email template id
        /// </summary>
        public IList<EmailLogModel> GetEmailLogByEmailTemplateID(int emailTemplateId)
        {
            try
            {
                // The template filter runs in the database. If no rows use this template, an empty
                // list is returned rather than null.
                IList<EmailLogModel> objReturnRecord = dataContext.EmailLogs.Where(emaillog => emaillog.EmailTemplateID == emailTemplateId).Select(emaillog => new EmailLogModel
                {
                    EmailLogID = emaillog.EmailLogID,
                    EmailTemplateID = emaillog.EmailTemplateID,
                    SecurityKeyID = emaillog.SecurityKeyID,
                    KeyField = emaillog.KeyField,
                    KeyValue = emaillog.KeyValue,
                    PlaceholderDetails = emaillog.PlaceholderDetails,
                    FromEmail = emaillog.FromEmail,
                    ToEmail = emaillog.ToEmail,
                    CC = emaillog.CC,
                    BCC = emaillog.BCC,
                    Subject = emaillog.Subject,
                    Body = emaillog.Body,
                    TextBody = emaillog.TextBody,
                    IsProcessed = emaillog.IsProcessed,
                    CreatedAt = emaillog.CreatedAt,
                    CreatedUser = emaillog.CreatedUser,
                    UpdatedAt = emaillog.UpdatedAt,
                    UpdatedUser = emaillog.UpdatedUser,
                    ProcessedAt = emaillog.ProcessedAt
                }).OrderBy(el => el.EmailTemplateID).ToList();

                return objReturnRecord;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailLogRepository/GetEmailLogByEmailTemplateID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetEmailLogByEmailTemplateID");
                throw ex;
            }
        }

        /// <summary>
        /// Get list all email log by is processed
        /// </summary>
        public IList<EmailLogModel> GetAllEmailLogByProcessed()
        {
            try
            {
                // This calls the same stored procedure as GetAllEmailLog, but with "IsProcessed"
                // as the flag in @p0. The procedure decides which rows come back. The projection
                // and the sort by EmailLogID again run in memory.
                List<EmailLogModel> returnRecord = dataContext.EmailLogs.SqlQuery("GetEmailLogsByFlag @p0", "IsProcessed").Select(emaillog => new EmailLogModel
                {
                    EmailLogID = emaillog.EmailLogID,
                    EmailTemplateID = emaillog.EmailTemplateID,
                    SecurityKeyID = emaillog.SecurityKeyID,
                    KeyField = emaillog.KeyField,
                    KeyValue = emaillog.KeyValue,
                    PlaceholderDetails = emaillog.PlaceholderDetails,
                    FromEmail = emaillog.FromEmail,
                    ToEmail = emaillog.ToEmail,
                    CC = emaillog.CC,
                    BCC = emaillog.BCC,
                    Subject = emaillog.Subject,
                    Body = emaillog.Body,
                    TextBody = emaillog.TextBody,
                    IsProcessed = emaillog.IsProcessed,
                    CreatedAt = emaillog.CreatedAt,
                    CreatedUser = emaillog.CreatedUser,
                    UpdatedAt = emaillog.UpdatedAt,
                    UpdatedUser = emaillog.UpdatedUser,
                    ProcessedAt = emaillog.ProcessedAt
                }).OrderBy(el => el.EmailLogID).ToList();

                return returnRecord;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailLogRepository/GetAllEmailLog", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllEmailLog");
                throw ex;
            }
        }

        /// <summary>
        /// Get email spam filter record
        /// </summary>
        public IList<EmailLogModel> GetEmailLogByFilterRecord()
        {
            try
            {
                // This stored procedure takes no parameters. Its result set must map onto EmailLog
                // entities for SqlQuery to materialize them. The rows are then copied to models
                // and sorted by ascending EmailLogID.
                var returnList = dataContext.EmailLogs.SqlQuery("GetEmailSpamFilterRecord").Select(emaillog => new EmailLogModel
                {
                    EmailLogID = emaillog.EmailLogID,
                    EmailTemplateID = emaillog.EmailTemplateID,
                    SecurityKeyID = emaillog.SecurityKeyID,
                    KeyField = emaillog.KeyField,
                    KeyValue = emaillog.KeyValue,
                    PlaceholderDetails = emaillog.PlaceholderDetails,
                    FromEmail = emaillog.FromEmail,
                    ToEmail = emaillog.ToEmail,
                    CC = emaillog.CC,
                    BCC = emaillog.BCC,
                    Subject = emaillog.Subject,
                    Body = emaillog.Body,
                    TextBody = emaillog.TextBody,
                    IsProcessed = emaillog.IsProcessed,
                    CreatedAt = emaillog.CreatedAt,
                    CreatedUser = emaillog.CreatedUser,
                    UpdatedAt = emaillog.UpdatedAt,
                    UpdatedUser = emaillog.UpdatedUser,
                    ProcessedAt = emaillog.ProcessedAt
                }).OrderBy(el => el.EmailLogID).ToList();

                return returnList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailLogRepository/GetEmailLogByFilterRecord", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetEmailLogByFilterRecord");
                throw ex;
            }
        }

        /// <summary>
        /// Update email log is processed
        /// </summary>
        public bool UpdateEmailLogIsProcessed(int emailLogId)
        {
            try
            {
                // This first lookup only checks that the row exists. A missing ID returns false
                // without logging anything.
                EmailLog objEmailLog = GetBy(wf => wf.EmailLogID == emailLogId);

                if (objEmailLog != null)
                {
                    // The row is loaded again from dataContext before it is changed. The changes
                    // below are applied to this second reference.
                    EmailLog objEmailLogResult = dataContext.EmailLogs.Where(elobj => elobj.EmailLogID == emailLogId).FirstOrDefault();

                    // Calling this again on a row that is already processed still succeeds. It
                    // moves ProcessedAt forward to the latest call's local server time.
                    objEmailLogResult.IsProcessed = true;
                    objEmailLogResult.ProcessedAt = DateTime.Now;

                    Update(objEmailLogResult);
                    // SaveChanges writes the flag and the timestamp together. Any exception is
                    // logged by the catch below and reported as false, and it is not rethrown.
                    dataContext.SaveChanges();
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "GroupRepository/DeleteEmailLog", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Email Log");
                return false;
            }
        }
    }
}
