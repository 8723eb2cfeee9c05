/*
 * Stores and retrieves files uploaded through web form fields, with each row tied to a source
 * record, a web form and a form field. GetWebFormAttachmentByFieldType lists the attachments that
 * match all three ids, sorted by file name. AddNewWebformAttachment resolves the source record
 * from the model's ResponseCode, builds the entity and passes it to the inherited AddNew,
 * returning the entity's id. DeleteWebFormAttachmentField removes one attachment by its id when
 * that attachment exists. Read and delete failures are logged and rethrown, while add validation
 * failures are logged and reported as 0.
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
using System.Linq.Expressions;
using Expression = System.Linq.Expressions.Expression;
using System.Web.Hosting;


namespace CalvoVio.Model.Repository
{
    public class WebFormAttachmentRepository : BaseRepository<WebFormAttachment, CalvoVioDBContext>, IWebFormAttachmentRepository
    {
        public IList<WebFormAttachmentModel> GetWebFormAttachmentByFieldType(int sourceRecordid, int webformfieldid, int webformid)
        {
            List<WebFormAttachmentModel> webformAttachment;
            ErrorLogHandling errorlog;
            try
            {
                // All three ids must match. FileData is part of the projection, so the full
                // content of every matching file is loaded.
                var data = (from wf in dataContext.WebFormAttachments.Where(wf => wf.SourceRecordID == sourceRecordid && wf.WebFormFieldID == webformfieldid && wf.WebFormID == webformid)
                            select new WebFormAttachmentModel
                            {
                                WebFormAttachmentId = wf.WebFormAttachmentId,
                                WebFormID=wf.WebFormID,
                                SourceRecordID=wf.SourceRecordID,
                                FileName=wf.FileName,
                                FileData=wf.FileData,
                                WebFormFieldID=wf.WebFormFieldID,
                                Xpath=wf.Xpath,
                                MimeType=wf.MimeType,
                                CreatedAt=(DateTime?)wf.CreatedAt
                            });
                // The ordering is applied inside the query before ToList runs, and no match gives
                // an empty list rather than null.
                webformAttachment = data.OrderBy(q => q.FileName).ToList();
                return webformAttachment;
            }
            catch (Exception ex)
            {
                errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "WebFormAttachmentRepository/GetWebFormAttachmentByFieldType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Web Form Attachment By Field Type");
                throw ex;
            }
        }
        public int AddNewWebformAttachment(WebFormAttachmentModel webformattachmentModel)
        {
            SourceRecord saveuploadwebform;
            WebFormAttachment webformattachment;
            try
            {
                // The attachment is linked to the first source record whose ResponseCode equals
                // the model's, not to any SourceRecordID carried on the model.
                saveuploadwebform = dataContext.SourceRecords.Where(wf => wf.ResponseCode == webformattachmentModel.ResponseCode).FirstOrDefault();
                webformattachment = new WebFormAttachment();
                webformattachment.SourceRecordID = saveuploadwebform.SourceRecordID;
                webformattachment.WebFormID = webformattachmentModel.WebFormID;
                webformattachment.WebFormFieldID = webformattachmentModel.WebFormFieldID;
                webformattachment.FileData = webformattachmentModel.FileData;
                webformattachment.MimeType = webformattachmentModel.MimeType;
                webformattachment.CreatedAt = DateTime.Now;
                webformattachment.FileName = webformattachmentModel.FileName;
                webformattachment.SecurityKey = webformattachmentModel.SecurityKey;
                webformattachment.Xpath = webformattachmentModel.Xpath;
                AddNew(webformattachment);
                // The returned id is whatever value WebFormAttachmentId holds on the entity after
                // AddNew returns.
                return webformattachment.WebFormAttachmentId;
            }

            catch (DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                // As each failing entity is reached, outputLines restarts from its header, so only
                // the last entity's errors end up in the logged text.
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling errorlog = null;
                errorlog = new ErrorLogHandling();
                // This handler does not rethrow, so execution falls through to the final return
                // and the caller receives 0 on a validation failure.
                errorlog.SaveError("", "System", "WebFormAttachmentRepository/AddNewWebformAttachment", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
            }
            catch (Exception ex)
            {
                // Other exceptions are rethrown without a log entry.
                throw ex;
            }
            return 0;
        }
        public bool DeleteWebFormAttachmentField(int AttchmentFieldId)
        {
            WebFormAttachment attachmentField;
            ErrorLogHandling errorlog;
            try
            {
                // GetBy is inherited and is given a predicate on the attachment's primary id.
                attachmentField = GetBy(wf => wf.WebFormAttachmentId == AttchmentFieldId);
                if (attachmentField != null)
                {
                    Delete(attachmentField);
                }
                // True is returned both after a deletion and when no attachment had that id, so
                // true does not confirm that a row was removed.
                return true;
            }
            catch (Exception ex)
            {
                // The failure is logged under the
                // "WebFormAttachmentRepository/DeleteWebFormAttachmentField" tag and then rethrown
                // to the caller.
                errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "WebFormAttachmentRepository/DeleteWebFormAttachmentField", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Web Form Attachment Field");
                throw ex;
            }
        }
    }
}
