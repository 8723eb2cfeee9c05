/*
 * Converts between Attachment entities and AttachmentModel objects, each carrying Id, FileData and
 * MimeType. Reads project straight from dataContext.Attachments, while add, update and delete go
 * through the inherited AddNew, Update, GetBy and Delete helpers. Reads and delete log any
 * exception through ErrorLogHandling.SaveError, tagged with the method path, then rethrow it. Add
 * and update log only entity validation failures and then return 0 or false; any other exception
 * is rethrown without logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL.Entity;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// dataContext and the AddNew, Update, GetBy and Delete helpers all come from BaseRepository,
    /// bound here to Attachment and CalvoVioDBContext.
    /// </summary>
    public class AttachmentRepository : BaseRepository<Attachment, CalvoVioDBContext>, IAttachmentRepository
    {
        #region GetAllAttachmentByAttachmentID
        public AttachmentModel GetAllAttachmentByAttachmentID(int attachmentId)
        {
            try
            {
                // The filter and projection are composed before FirstOrDefault runs, so at most
                // one row is read; an id with no matching row yields null rather than an
                // exception.
                AttachmentModel attachment = dataContext.Attachments.Where(log => log.Id == attachmentId).Select(log => new AttachmentModel
                {
                    Id = log.Id,
                    FileData = log.FileData,
                    MimeType = log.MimeType
                }).FirstOrDefault();

                return attachment;
            }
            catch (Exception ex)
            {
                // Logging happens before the rethrow, so the failure is recorded and the caller
                // still receives the exception.
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "AttachmentRepository/GetAllAttachmentByAttachmentID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Attachment By AttachmentID");
                throw ex;
            }
        }
        #endregion GetAllAttachmentByAttachmentID

        #region GetAllAttachment
        public IList<AttachmentModel> GetAllAttachment()
        {
            try
            {
                // Every row is materialised with its FileData contents; an empty table gives an
                // empty list, not null.
                var linqdata = dataContext.Attachments.Select(log=>new AttachmentModel{
                    Id = log.Id,
                    FileData = log.FileData,
                    MimeType = log.MimeType
                }).ToList();

                return linqdata;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "AttachmentRepository/GetAllAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Attachment");
                throw ex;
            }
        }
        #endregion GetAllAttachment

        #region AddNewAttachment
        public int AddNewAttachment(AttachmentModel attachmentModel)
        {
            try
            {
                Attachment modelEntity = new Attachment();

                // The Id comes from the caller's model unchanged, and this same entity's Id is
                // what the method returns after AddNew.
                modelEntity.Id = attachmentModel.Id;
                modelEntity.FileData = attachmentModel.FileData;
                modelEntity.MimeType = attachmentModel.MimeType;
                    

                AddNew(modelEntity);

                return modelEntity.Id;

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string message = string.Empty;
                // Builds a header line naming the entity type and its state, then appends one line
                // per failing property, for example a line starting - Property: "MimeType"
                // followed by that property's error text.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        message += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "AttachmentRepository/AddNewAttachment", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), message);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Only reached when the validation catch has run, so 0 tells the caller the attachment
            // was not added.
            return 0;
        }
        #endregion AddNewAttachment

        #region UpdateAttachment
        public bool UpdateAttachment(AttachmentModel attachmentModel)
        {
            try
            {
                // The entity is built fresh from the model rather than loaded first, so Update
                // receives only the Id, FileData and MimeType the caller supplied.
                Attachment modelEntity = new Attachment();

                modelEntity.Id = attachmentModel.Id;
                modelEntity.FileData = attachmentModel.FileData;
                modelEntity.MimeType = attachmentModel.MimeType;

                Update(modelEntity);

                return true;

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Same message assembly as in AddNewAttachment, logged under the UpdateAttachment
                // path.
                string message = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        message += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "AttachmentRepository/UpdateAttachment", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), message);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Only reached after a validation failure has been logged; success returns true from
            // inside the try.
            return false;
        }
        #endregion UpdateAttachment

        #region DeleteAttachment
        public bool DeleteAttachment(int attachmentId)
        {
            try
            {
                // When no attachment has this id, GetBy's null result skips Delete and the method
                // still returns true, so true does not prove a row was removed.
                Attachment attachment = GetBy(wf => wf.Id == attachmentId);
                if (attachment != null)
                {
                    Delete(attachment);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "AttachmentRepository/DeleteAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Attachment");
                throw ex;
            }

        }
        #endregion DeleteAttachment
    }
}
