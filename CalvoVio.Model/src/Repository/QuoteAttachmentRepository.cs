/*
 * Reads, adds, deletes and rewrites quote attachment rows, copying QuoteAttachment entities from
 * dataContext into QuoteAttachmentModel objects for callers. The two read methods copy the same
 * eight fields. Writes go through the inherited AddNew, GetBy, Delete and Update helpers. Each
 * method wraps its work in a try block that logs failures through ErrorLogHandling.SaveError, with
 * a location string of the form QuoteAttachmentRepository/MethodName. Every method except
 * UpdateQuoteWizardCurrentAttachment then rethrows, while that one reports failure by returning
 * false.
 */
#region Using
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;

#endregion Using

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Bound to the QuoteAttachment entity and CalvoVioDBContext through BaseRepository, which
    /// supplies the dataContext and the write helpers used below.
    /// </summary>
    public class QuoteAttachmentRepository : BaseRepository<QuoteAttachment, CalvoVioDBContext>, IQuoteAttachmentRepository
    {
        #region GetQuoteAttachmentByQuoteID

        /// <summary>
        /// Get Quote Attachment By Quote ID
        /// </summary>
        /// <param name="quoteId">quoteId</param>
        /// <returns>QuoteAttachmentBloglList</returns>
        public IList<QuoteAttachmentModel> GetQuoteAttachmentByQuoteID(int quoteId)
        {
            try
            {
                // Filters on QuoteID, copies each row into a new model, then sorts by
                // AttachmentName. The query is deferred until ToList runs it, so database errors
                // are raised inside this try. A quote with no attachments gives an empty list, not
                // null.
                List<QuoteAttachmentModel> QuoteAttachmentBloglList = (from quoteattchment in dataContext.QuoteAttachments
                                                                                   .Where(quoteattchment => quoteattchment.QuoteID == quoteId)
                                                                       select new QuoteAttachmentModel
                                                                       {
                                                                           QuoteAttachmentID = quoteattchment.QuoteAttachmentID,
                                                                           QuoteAttachmentPath = quoteattchment.QuoteAttachmentPath,
                                                                           QuoteID = quoteattchment.QuoteID,
                                                                           AttachmentName = quoteattchment.AttachmentName,
                                                                           CreatedAt = quoteattchment.CreatedAt,
                                                                           CreatedUser = quoteattchment.CreatedUser,
                                                                           UpdatedAt = quoteattchment.UpdatedAt,
                                                                           UpdatedUser = quoteattchment.UpdatedUser
                                                                       }).OrderBy(q => q.AttachmentName).ToList();
                return QuoteAttachmentBloglList;
            }
            catch (Exception objex)
            {
                // logs error
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // The stack trace and message are logged first, and then the exception is rethrown
                // so callers still see the failure.
                objErrorLogHandling.SaveError("", "System", "QuoteAttachmentRepository/GetQuoteAttachmentByQuoteID", objex.StackTrace.ToString(), objex.Message.ToString(), "Error generating at Get Quote Attachment By Quote ID");
                throw objex;
            }
        }
        #endregion GetQuoteAttachmentByQuoteID

        #region GetQuoteAttachmentByQuoteAttachmentID

        /// <summary>
        /// Get QuoteAttachment By QuoteAttachmentID
        /// </summary>
        /// <param name="quoteAttachmentId">quoteAttachmentId</param>
        /// <returns>QuoteAttachmentModel</returns>
        public QuoteAttachmentModel GetQuoteAttachmentByQuoteAttachmentID(int quoteAttachmentId)
        {
            try
            {
                // Uses the same field-by-field copy as the list query, but matches on the
                // attachment's own key. FirstOrDefault gives null when no row has that ID, so
                // callers must check the result before using it.
                QuoteAttachmentModel QuoteAttachmentModel = (from quoteattchment in dataContext.QuoteAttachments
                                                                                   .Where(quoteattchment => quoteattchment.QuoteAttachmentID == quoteAttachmentId)
                                                             select new QuoteAttachmentModel
                                                             {
                                                                 QuoteAttachmentID = quoteattchment.QuoteAttachmentID,
                                                                 QuoteAttachmentPath = quoteattchment.QuoteAttachmentPath,
                                                                 QuoteID = quoteattchment.QuoteID,
                                                                 AttachmentName = quoteattchment.AttachmentName,
                                                                 CreatedAt = quoteattchment.CreatedAt,
                                                                 CreatedUser = quoteattchment.CreatedUser,
                                                                 UpdatedAt = quoteattchment.UpdatedAt,
                                                                 UpdatedUser = quoteattchment.UpdatedUser
                                                             }).FirstOrDefault();
                return QuoteAttachmentModel;
            }
            catch (Exception objex)
            {
                // logs error
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "QuoteAttachmentRepository/GetQuoteAttachmentByQuoteAttachmentID", objex.StackTrace.ToString(), objex.Message.ToString(), "Error generating at Get Quote Attachment By Quote Attachment ID");
                throw objex;
            }
        }
        #endregion GetQuoteAttachmentByQuoteAttachmentID

        #region AddNewQuoteAttachment

        /// <summary>
        /// Add New Quote Attachment
        /// </summary>
        /// <param name="quoteAttachmentModel">quoteAttachmentModel</param>
        /// <returns>QuoteAttachmentID</returns>
        public int AddNewQuoteAttachment(QuoteAttachmentModel quoteAttachmentModel)
        {
            try
            {
                // Only QuoteID, the path, the name and the two user fields are taken from the
                // model. Any QuoteAttachmentID or timestamps the caller set are ignored. CreatedAt
                // is stamped with the server's local time, and UpdatedAt is not assigned here.
                QuoteAttachment objquoteAttachment = new QuoteAttachment();
                objquoteAttachment.QuoteID = quoteAttachmentModel.QuoteID;
                objquoteAttachment.QuoteAttachmentPath = quoteAttachmentModel.QuoteAttachmentPath;
                objquoteAttachment.AttachmentName = quoteAttachmentModel.AttachmentName;
                objquoteAttachment.CreatedUser = quoteAttachmentModel.CreatedUser;
                objquoteAttachment.CreatedAt = DateTime.Now;
                objquoteAttachment.UpdatedUser = quoteAttachmentModel.UpdatedUser;
                AddNew(objquoteAttachment);
                // The key is read from the entity after AddNew returns, so the caller gets
                // whatever value AddNew leaves in QuoteAttachmentID.
                return objquoteAttachment.QuoteAttachmentID;
            }
            catch (DbEntityValidationException ex)
            {
                // Builds readable text from the validation results: a header naming the entity
                // type and its state, then one line per failing property. The header is assigned
                // rather than appended, so with two failing entities the text holds only the
                // second entity's header and errors.
                string messages = string.Empty;
                foreach (DbEntityValidationResult item in ex.EntityValidationErrors)
                {
                    messages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                       item.Entry.Entity.GetType().Name, item.Entry.State);
                    foreach (DbValidationError err in item.ValidationErrors)
                    {
                        messages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                             err.PropertyName, err.ErrorMessage);
                    }
                }
                // logs error
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // The built text fills the last SaveError argument, taking the place of the fixed
                // description used by the general handler below.
                objErrorLogHandling.SaveError("", "System", "QuoteAttachmentRepository/AddNewQuoteAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), messages);
                throw ex;
            }
            catch (Exception objex)
            {
                // logs error
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // Any failure that is not a validation error is logged with a fixed description
                // and no per-property detail, and is then rethrown.
                objErrorLogHandling.SaveError("", "System", "QuoteAttachmentRepository/AddNewQuoteAttachment", objex.StackTrace.ToString(), objex.Message.ToString(), "Error generating at Add New Quote Attachment");
                throw objex;
            }
        }
        #endregion AddNewQuoteAttachment

        #region DeleteQuoteAttachment
        /// <summary>
        /// Delete Quote Attachment
        /// </summary>
        /// <param name="quoteAttachmentId">quoteAttachmentId</param>
        /// <returns>Returns boolean response</returns>
        public bool DeleteQuoteAttachment(int quoteAttachmentId)
        {
            try
            {
                // GetBy finds the row by its key, and Delete runs only when a row was found. The
                // method returns true both after a delete and when nothing matched, so only an
                // exception marks a failure.
                QuoteAttachment objQuoteAttachment = GetBy(qa => qa.QuoteAttachmentID == quoteAttachmentId);
                if (objQuoteAttachment != null)
                {
                    Delete(objQuoteAttachment);
                }
                return true;
            }
            catch (Exception objex)
            {
                // logs error
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // Delete errors are logged under this method's location string before being
                // rethrown to the caller.
                objErrorLogHandling.SaveError("", "System", "QuoteAttachmentRepository/DeleteQuoteAttachment", objex.StackTrace.ToString(), objex.Message.ToString(), "Error generating at Delete Quote Attachment");
                throw objex;
            }
        }
        #endregion DeleteQuoteAttachment



        #region UpdateQuoteWizardCurrentAttachment

        /// <summary>
        /// Update Quote Wizard Current Attachment
        /// </summary>
        /// <param name="FileId">FileId</param>
        /// <param name="exportFilePath">exportFilePath</param>
        /// <returns>bool</returns>
        public bool UpdateQuoteWizardCurrentAttachment(int FileId, string exportFilePath)
        {

            try
            {

                // Loads the entity by key and then replaces its whole path with a fixed player URL
                // prefix followed by exportFilePath. For example, an exportFilePath of "12345"
                // gives a path ending in /video/12345.
                QuoteAttachment obj_QuoteAttachment = dataContext.QuoteAttachments.FirstOrDefault(q => q.QuoteAttachmentID == FileId);
                obj_QuoteAttachment.QuoteAttachmentID = FileId;
                obj_QuoteAttachment.QuoteAttachmentPath = "https://player.vimeo.com/video/" + exportFilePath;
                // The changed entity is saved through the inherited Update helper, and success is
                // reported as true.
                Update(obj_QuoteAttachment);

                return true;

            }

            catch (DbEntityValidationException ex)
            {
                // Builds the same validation text as AddNewQuoteAttachment. Unlike that method, it
                // returns false after logging instead of rethrowing.
                string messages = string.Empty;
                foreach (DbEntityValidationResult item in ex.EntityValidationErrors)
                {
                    messages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                       item.Entry.Entity.GetType().Name, item.Entry.State);
                    foreach (DbValidationError err in item.ValidationErrors)
                    {
                        messages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                             err.PropertyName, err.ErrorMessage);
                    }
                }
                // logs error
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "QuoteAttachmentRepository/UpdateQuoteWizardCurrentAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), messages);
                return false;
            }


            catch (Exception objex)
            {

                // logs error
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // Any other failure is also logged and turned into false. Callers of this method
                // get a false result rather than an exception and must test the return value.
                objErrorLogHandling.SaveError("", "System", "QuoteAttachmentRepository/UpdateQuoteWizardCurrentAttachment", objex.StackTrace.ToString(), objex.Message.ToString(), "UpdateQuoteWizardCurrentAttachment");
                return false;
            }
        }

        #endregion UpdateQuoteWizardCurrentAttachment
    }
}
