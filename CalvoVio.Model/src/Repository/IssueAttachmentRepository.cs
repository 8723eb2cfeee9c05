/*
 * Reads, adds, deletes and updates issue attachment rows through the DbContext and the CRUD
 * helpers inherited from BaseRepository. The read methods build IssueAttachmentModel objects
 * inside the query, and the add method copies a model onto a new entity. Most catch blocks log the
 * exception through ErrorLogHandling.SaveError with a method tag and a message, then rethrow it.
 * The update method instead logs only validation failures and returns false for them, letting any
 * other exception pass up unlogged.
 */
using CalvoVio.Helper;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Collections.Generic;
using CalvoVio.DAL.Entity;
using System.Data.Entity.Validation;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository 
{
    /// <summary>
    /// Gets dataContext and the AddNew, GetBy, Delete and Update helpers from BaseRepository, typed
    /// to the IssueAttachment entity and CalvoVioDBContext.
    /// </summary>
    public class IssueAttachmentRepository : BaseRepository<CalvoVio.DAL.Entity.IssueAttachment, CalvoVio.DAL.CalvoVioDBContext>, IIssueAttachmentRepository
    {


        public IList<IssueAttachmentModel> GetIssueAttachmentByIssueID(int issueId)
        {
            try
            {
                // The Select is part of the query, so Entity Framework reads only the listed
                // columns and builds the models from them. OrderBy then sorts the projected models
                // by AttachmentName, and ToList runs the query.
                var result = (this.dataContext.IssueAttachments.Where(ia => ia.IssueID == issueId)).Select(ia => new IssueAttachmentModel()
                {
                    IssueAttachmentID = ia.IssueAttachmentID,
                    IssueAttachmentPath = ia.IssueAttachmentPath,
                    IssueID = ia.IssueID,
                    AttachmentName = ia.AttachmentName,
                    CreatedAt = ia.CreatedAt,
                    CreatedUser = ia.CreatedUser,
                    UpdatedAt = ia.UpdatedAt,
                    UpdatedUser = ia.UpdatedUser,

                }).OrderBy(a=>a.AttachmentName).ToList();

                // An issue with no attachments gives an empty list, not null.
                return result;
            }
            catch (Exception ex)
            {
                // These values are passed to SaveError in order, and the stack trace and message
                // come from the caught exception.
                var source = "System";
                var stackTrace = ex.StackTrace.ToString();
                var errorDescription = ex.Message.ToString();
                var debugMessage = "Error generating at Get Issue Attachment By Issue ID";
                var method = "IssueAttachmentRepository/GetIssueAttachmentByIssueID";
                var applicationName = "";

                var errorManager = new ErrorLogHandling();
                errorManager.SaveError(applicationName, source, method, stackTrace, errorDescription, debugMessage);
                // Rethrowing after logging means the caller still sees the failure, and nothing is
                // returned.
                throw ex;
            }
        }
        public IssueAttachmentModel GetIssueAttachmentByIssueAttachmentID(int issueAttachmentId)
        {
            try
            {
                // Uses the same projection as the list query, so both methods fill the same model
                // fields.
                var result = (this.dataContext.IssueAttachments.Where(ia => ia.IssueAttachmentID == issueAttachmentId)).Select(ia => new IssueAttachmentModel()
                {
                    IssueAttachmentID = ia.IssueAttachmentID,
                    IssueAttachmentPath = ia.IssueAttachmentPath,
                    IssueID = ia.IssueID,
                    AttachmentName = ia.AttachmentName,
                    CreatedAt = ia.CreatedAt,
                    CreatedUser = ia.CreatedUser,
                    UpdatedAt = ia.UpdatedAt,
                    UpdatedUser = ia.UpdatedUser
                }).FirstOrDefault();
                // FirstOrDefault gives null when no row has this ID, so callers must check for
                // null before using the model.
                return result;
            }
            catch (Exception ex)
            {
                var source = "System";
                var stackTrace = ex.StackTrace.ToString();
                var errorDescription = ex.Message.ToString();
                var debugMessage = "Error generating at Get Issue Attachment By Issue Attachment ID";
                var method = "IssueAttachmentRepository/GetIssueAttachmentByIssueAttachmentID";
                var applicationName = "";

                var errorManager = new ErrorLogHandling();
                errorManager.SaveError(applicationName, source, method, stackTrace, errorDescription, debugMessage);

                throw ex;
            }
        }

        public int AddNewIssueAttachment(IssueAttachmentModel issueAttachmentModel)
        {
            try
            {
                // The new entity takes its fields from the model, except CreatedAt, which is set
                // here, and UpdatedAt, which is left unset.
                IssueAttachment issueAttachment = new IssueAttachment();
                issueAttachment.IssueID = issueAttachmentModel.IssueID;
                issueAttachment.IssueAttachmentID = issueAttachmentModel.IssueAttachmentID;
                issueAttachment.IssueAttachmentPath = issueAttachmentModel.IssueAttachmentPath;
                issueAttachment.AttachmentName = issueAttachmentModel.AttachmentName;
                issueAttachment.CreatedUser = issueAttachmentModel.CreatedUser;
                // Uses the server's local clock and ignores any CreatedAt value on the model.
                issueAttachment.CreatedAt = DateTime.Now;
                issueAttachment.UpdatedUser = issueAttachmentModel.UpdatedUser;
                this.AddNew(issueAttachment);
                // Returns the entity's IssueAttachmentID as it stands after AddNew. That is the
                // model's value unless AddNew changes the key.
                return issueAttachment.IssueAttachmentID;
            }
            catch (DbEntityValidationException ex)
            {
                // This catch must stay above the general Exception catch, because C# rejects a
                // catch clause that an earlier clause already covers.
                string fullErrorMessage = string.Empty;

                foreach (var result in ex.EntityValidationErrors)
                {
                    // For each failing entity, a header naming its type and state is assigned.
                    // Each invalid property is then added on its own line, for example an
                    // AttachmentName error gives a line starting "- Property: "AttachmentName"".
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", result.Entry.Entity.GetType().Name, result.Entry.State);
                    foreach (var error in result.ValidationErrors)
                    {
                        fullErrorMessage += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }

                var source = "System";
                var stackTrace = ex.StackTrace.ToString();
                var errorDescription = ex.Message.ToString();
                // The built validation text takes the place of the fixed debug message used in the
                // general catch.
                var debugMessage = fullErrorMessage;
                var method = "IssueAttachmentRepository/AddNewIssueAttachment";
                var applicationName = "";

                var errorManager = new ErrorLogHandling();
                errorManager.SaveError(applicationName, source, method, stackTrace, errorDescription, debugMessage);
                throw ex;
            }
            catch (Exception ex)
            {
                var source = "System";
                var stackTrace = ex.StackTrace.ToString();
                var errorDescription = ex.Message.ToString();
                var debugMessage = "Error generating at Add New Issue Attachment";
                var method = "IssueAttachmentRepository/AddNewIssueAttachment";
                var applicationName = "";

                var errorManager = new ErrorLogHandling();
                errorManager.SaveError(applicationName, source, method, stackTrace, errorDescription, debugMessage);

                throw ex;
            }
        }

        public bool DeleteIssueAttachment(int issueAttachmentId)
        {
            try
            {
                // GetBy looks up the row by its attachment ID, and Delete is called only when a
                // row is found.
                IssueAttachment issueAttachment = this.GetBy(ia => ia.IssueAttachmentID == issueAttachmentId);

                if (issueAttachment != null)
                {
                    this.Delete(issueAttachment);
                }
                // Returns true whether or not a row existed, so true means only that no exception
                // was thrown.
                return true;
            }
            catch (Exception ex)
            {
                var source = "System";
                var stackTrace = ex.StackTrace.ToString();
                var errorDescription = ex.Message.ToString();
                var debugMessage = "Error generating at Delete Issue Attachment";
                var method = "IssueAttachmentRepository/DeleteIssueAttachment";
                var applicationName = "";

                var errorManager = new ErrorLogHandling();
                errorManager.SaveError(applicationName, source, method, stackTrace, errorDescription, debugMessage);

                throw ex;
            }

        }

        public bool UpdateIssueAttachement(int FileId, string exportFilePath)
        {
            try
            {
                // The entity comes straight from the context, so Update below works on the tracked
                // instance.
                IssueAttachment issueAttachment = dataContext.IssueAttachments.FirstOrDefault(q => q.IssueAttachmentID == FileId);
                issueAttachment.IssueAttachmentID = FileId;
                // Overwrites the stored path with a fixed URL prefix followed by exportFilePath,
                // so the old path is not kept.
                issueAttachment.IssueAttachmentPath = "https://player.vimeo.com/video/" + exportFilePath;
                this.Update(issueAttachment);
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                string fullErrorMessage = string.Empty;

                foreach (var result in ex.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", result.Entry.Entity.GetType().Name, result.Entry.State);
                    foreach (var error in result.ValidationErrors)
                    {
                        fullErrorMessage += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }

                var source = "System";
                var stackTrace = ex.StackTrace.ToString();
                var errorDescription = ex.Message.ToString();
                var debugMessage = fullErrorMessage;
                var method = "IssueAttachmentRepository/UpdateIssueAttachement";
                var applicationName = "";

                var errorManager = new ErrorLogHandling();
                errorManager.SaveError(applicationName, source, method, stackTrace, errorDescription, debugMessage);
                // Unlike AddNewIssueAttachment, a validation failure here is logged and reported
                // as false, not rethrown.
                return false;
            }
            catch (Exception ex)
            {
                // Other exceptions reach the caller without being logged by ErrorLogHandling.
                throw ex;
            }
        }


    }

}
