/*
 * Reads, adds and deletes email log attachment records through Entity Framework, mapping between
 * the EmailLogAttachment entity and EmailLogAttachmentModel. The three read methods share one
 * eight-column projection and differ only in their filter and in returning one row or a list.
 * Every method logs failures through ErrorLogHandling, but the reads rethrow while insert and
 * delete swallow the exception and report failure through their return value, 0 or false. The data
 * context and the AddNew, GetBy and Delete helpers come from the inherited BaseRepository.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Caching;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Binding the base class to EmailLogAttachment and CalvoVioDBContext is what gives dataContext
    /// and the inherited helpers their entity set and context.
    /// </summary>
    public class EmailLogAttachmentRepository : BaseRepository<EmailLogAttachment, CalvoVioDBContext>, IEmailLogAttachmentRepository
    {
        #region "Get operations"
        public EmailLogAttachmentModel GetEmailLogAttachmentByEmailLogAttachmentID(Int32 emailLogAttachmentId)
        {
            try
            {
                // The projection into the model runs inside the query, so only the listed columns
                // are fetched, and FirstOrDefault yields null when no row has this ID, so callers
                // must check the result for null.
                EmailLogAttachmentModel emailLogAttachmentModel = (from emailLogAttachment in dataContext.EmailLogAttachments
                                                                   where emailLogAttachment.EmailLogAttachmentID == emailLogAttachmentId
                                                                   select new EmailLogAttachmentModel
                                                                   {
                                                                       EmailLogAttachmentID = emailLogAttachment.EmailLogAttachmentID,
                                                                       EmailLogID = emailLogAttachment.EmailLogID,
                                                                       KeyField = emailLogAttachment.KeyField,
                                                                       KeyValue = emailLogAttachment.KeyValue,
                                                                       CreatedUser = emailLogAttachment.CreatedUser,
                                                                       Filename = emailLogAttachment.Filename,
                                                                       CreatedAt = emailLogAttachment.CreatedAt,
                                                                       UNCPath=emailLogAttachment.UNCPath
                                                                   }).FirstOrDefault();

                return emailLogAttachmentModel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                // Records the method path, stack trace and message before the exception is
                // rethrown, so the caller still sees the failure after it is logged.
                objError.SaveError("", "System", "EmailLogAttachmentRepository/GetEmailLogAttachmentByEmailLogAttachmentID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetEmailLogAttachmentByEmailLogAttachmentID");
                throw ex;
            }
        }

        public IList<EmailLogAttachmentModel> GetAllEmailLogAttachment()
        {
            try
            {
                // With no filter, ToList loads every row of the table, so the result grows with
                // the table; an empty table gives an empty list, not null.
                IList<EmailLogAttachmentModel> emailLogAttachmentModels = (from emailLogAttachment in dataContext.EmailLogAttachments
                                                                           select new EmailLogAttachmentModel
                                                                           {
                                                                               EmailLogAttachmentID = emailLogAttachment.EmailLogAttachmentID,
                                                                               EmailLogID = emailLogAttachment.EmailLogID,
                                                                               KeyField = emailLogAttachment.KeyField,
                                                                               KeyValue = emailLogAttachment.KeyValue,
                                                                               CreatedUser = emailLogAttachment.CreatedUser,
                                                                               Filename = emailLogAttachment.Filename,
                                                                               CreatedAt = emailLogAttachment.CreatedAt,
                                                                               UNCPath=emailLogAttachment.UNCPath
                                                                           }).ToList();

                return emailLogAttachmentModels;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("","System", "EmailLogAttachmentRepository/GetAllEmailLogAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllEmailLogAttachment");
                // As in the other reads, the exception propagates after logging instead of being
                // turned into a default value.
                throw ex;
            }
        }

        public IList<EmailLogAttachmentModel> GetAllEmailLogAttachmentByEmailLogId(Int32 emailLogId)
        {
            try
            {
                // Filters on EmailLogID, so one email log's attachments come back together; an ID
                // with no attachments gives an empty list.
                IList<EmailLogAttachmentModel> emailLogAttachmentModels = (from emailLogAttachment in dataContext.EmailLogAttachments
                                                                           where emailLogAttachment.EmailLogID == emailLogId
                                                                           select new EmailLogAttachmentModel
                                                                           {
                                                                               EmailLogAttachmentID = emailLogAttachment.EmailLogAttachmentID,
                                                                               EmailLogID = emailLogAttachment.EmailLogID,
                                                                               KeyField = emailLogAttachment.KeyField,
                                                                               KeyValue = emailLogAttachment.KeyValue,
                                                                               CreatedUser = emailLogAttachment.CreatedUser,
                                                                               Filename = emailLogAttachment.Filename,
                                                                               CreatedAt = emailLogAttachment.CreatedAt,
                                                                               UNCPath=emailLogAttachment.UNCPath
                                                                           }).ToList();

                return emailLogAttachmentModels;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("","System", "EmailLogAttachmentRepository/GetAllEmailLogAttachmentByEmailLogId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllEmailLogAttachmentByEmailLogId");
                throw ex;
            }
        }
        #endregion

        #region "Insert operations"
        public Int32 AddNewEmailLogAttachment(EmailLogAttachmentModel emailLogAttachmentModel)
        {
            try
            {
                // The entity is filled from the model field by field, so a property added to the
                // model is stored only if it is also copied here.
                EmailLogAttachment emailLogAttachment = new EmailLogAttachment();
                // The model's EmailLogAttachmentID is copied as given; the value stored depends on
                // how the key is mapped in the context.
                emailLogAttachment.EmailLogAttachmentID = emailLogAttachmentModel.EmailLogAttachmentID;
                emailLogAttachment.EmailLogID = emailLogAttachmentModel.EmailLogID;
                emailLogAttachment.KeyField = emailLogAttachmentModel.KeyField;
                emailLogAttachment.KeyValue = emailLogAttachmentModel.KeyValue;
                emailLogAttachment.UNCPath = emailLogAttachmentModel.UNCPath;
                emailLogAttachment.Filename = emailLogAttachmentModel.Filename;
                emailLogAttachment.CreatedUser = emailLogAttachmentModel.CreatedUser;
                // CreatedAt is always set from the local server clock at insert time, so any
                // CreatedAt on the incoming model is ignored.
                emailLogAttachment.CreatedAt = DateTime.Now;
                // The entity is handed to the base AddNew and then written by an explicit
                // SaveChanges on the same context; the ID below is only read after that write.
                this.AddNew(emailLogAttachment);
                dataContext.SaveChanges();
                // Reading the key after SaveChanges means a database-generated key, if the mapping
                // uses one, is the value returned to the caller.
                return emailLogAttachment.EmailLogAttachmentID;
            }
            catch (DbEntityValidationException validationEx)
            {
                // Turns Entity Framework validation errors into readable text, one line per
                // failing property, for the error log.
                string errorString = string.Empty;
                foreach (var eve in validationEx.EntityValidationErrors)
                {
                    // errorString is assigned rather than appended for each entity, so when
                    // several entities fail validation only the last entity's header and errors
                    // remain in the logged text.
                    errorString = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:"
                        , eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        // Each validation error adds a line such as - Property: "Filename", Error:
                        // followed by the message, under that entity's header.
                        errorString += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailLogAttachmentRepository/AddNewEmailLogAttachment", validationEx.StackTrace.ToString(), validationEx.Message.ToString(), errorString);
                // 0 is the failure signal: the exception is not rethrown, so callers must treat a
                // 0 return as "not saved".
                return 0;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "EmailLogAttachmentRepository/AddNewEmailLogAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at AddNewEmailLogAttachment");
                // Any other failure, such as a database update error, is also logged and returns
                // 0, so callers cannot tell it apart from a validation failure by the return
                // value.
                return 0;
            }
        }
        #endregion

        #region "Delete operation"
        public bool DeleteEmailLogAttachment(Int32 emailLogAttachmentId)
        {
            try
            {
                // Looks the record up by its ID through the base GetBy helper; null means there is
                // nothing to delete.
                EmailLogAttachment EmailLogAttachment = GetBy(wf => wf.EmailLogAttachmentID == emailLogAttachmentId);
                if (EmailLogAttachment != null)
                {
                    Delete(EmailLogAttachment);
                    // true is returned only when a record was found and Delete returned without
                    // throwing.
                    return true;
                }
                // false covers both a missing record and an exception caught below, so the return
                // value alone cannot tell the caller which one happened.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("","System", "EmailLogAttachmentRepository/DeleteEmailLogAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteEmailLogAttachment");
                // Unlike the reads, the exception is logged and then swallowed, leaving false as
                // the only sign of failure.
                return false;
            }
        }
        #endregion
    }
}
