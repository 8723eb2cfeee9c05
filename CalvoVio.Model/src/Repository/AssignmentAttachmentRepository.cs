/*
 * Reads, adds, renames and deletes attachment rows tied to an assignment, turning entity rows into
 * AssignmentAttachmentModel objects for callers. Queries go straight through the inherited
 * dataContext, while inserts, updates and deletes go through the base repository's AddNew, Update
 * and Delete. Adding is a two-step write: the row is inserted first, then its AttachmentName is
 * rewritten from its new ID, the assignment name, the type name and the original file extension.
 * Most failures are logged through ErrorLogHandling and rethrown. The one exception is a
 * validation failure while setting a video path, which returns false instead.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class AssignmentAttachmentRepository : BaseRepository<AssignmentAttachment, CalvoVioDBContext>, IAssignmentAttachmentRepository
    {
        /// <summary>
        /// Returns every attachment of one assignment, sorted by AttachmentName; an assignment with
        /// no attachments gives an empty list, not null.
        /// </summary>
        public IList<AssignmentAttachmentModel> GetAssignmentAttachmentByAssignmentID(int assignmentId)
        {

            IList<AssignmentAttachmentModel> ResponceMdl;
            try
            {
                // AttachmentTypeName is filled by a nested lookup on AttachmentTypes for each row,
                // so it is null when no type row has a matching ID.
                var AssignmentAttachmentData = (from assignmentAttachment in dataContext.AssignmentAttachments
                                                where assignmentAttachment.AssignmentID == assignmentId
                                                select new AssignmentAttachmentModel
                                                {
                                                    AssignmentAttachmentID = assignmentAttachment.AssignmentAttachmentID,
                                                    AssignmentID = assignmentAttachment.AssignmentID,
                                                    AssignmentAttachmentPath = assignmentAttachment.AssignmentAttachmentPath,
                                                    AttachmentName = assignmentAttachment.AttachmentName,
                                                    AttachmentTypeID = assignmentAttachment.AttachmentTypeID,
                                                    AttachmentTypeName = dataContext.AttachmentTypes.Where(at => at.AttachmentTypeID == assignmentAttachment.AttachmentTypeID)
                                                                                        .Select(at => at.AttachmentTypeName).FirstOrDefault(),
                                                    CreatedAt = assignmentAttachment.CreatedAt,
                                                    CreatedUser = assignmentAttachment.CreatedUser,
                                                    UpdatedAt=assignmentAttachment.UpdatedAt,
                                                    UpdatedUser =assignmentAttachment.UpdatedUser
                                                }).OrderBy(a => a.AttachmentName).ToList();

                ResponceMdl = AssignmentAttachmentData;

            }
            catch (Exception ex)
            {
                ErrorLogHandling eLog = new ErrorLogHandling();
                eLog.SaveError("", "System", "AssignmentAttachmentRepository/GetAssignmentAttachmentByAssignmentID",
                   ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Assignment Attachment By Assignment ID");
                throw ex;
            }
            return ResponceMdl;
        }

        /// <summary>
        /// Returns the single attachment with this ID, or null when none matches. Unlike the
        /// per-assignment list, AttachmentTypeName and AssignmentName are left unset here.
        /// </summary>
        public AssignmentAttachmentModel GetAssignmentAttachmentByAssignmentAttachmentID(int assignmentAttachmentId)
        {
            AssignmentAttachmentModel ResponceMdl;
            try
            {
                var AssignmentAttachmentData = (from assignmentAttachment in dataContext.AssignmentAttachments
                                                where assignmentAttachment.AssignmentAttachmentID == assignmentAttachmentId
                                                select new AssignmentAttachmentModel
                                                {
                                                    AssignmentAttachmentID = assignmentAttachment.AssignmentAttachmentID,
                                                    AssignmentID = assignmentAttachment.AssignmentID,
                                                    AssignmentAttachmentPath = assignmentAttachment.AssignmentAttachmentPath,
                                                    AttachmentName = assignmentAttachment.AttachmentName,
                                                    AttachmentTypeID = assignmentAttachment.AttachmentTypeID,
                                                    CreatedAt = assignmentAttachment.CreatedAt,
                                                    CreatedUser = assignmentAttachment.CreatedUser,
                                                    UpdatedAt = assignmentAttachment.UpdatedAt,
                                                    UpdatedUser = assignmentAttachment.UpdatedUser
                                                }).FirstOrDefault();

                ResponceMdl = AssignmentAttachmentData;

            }
            catch (Exception ex)
            {
                ErrorLogHandling eLog = new ErrorLogHandling();
                eLog.SaveError("", "System", "AssignmentAttachmentRepository/GetAssignmentAttachmentByAssignmentAttachmentID",
                   ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Assignment Attachment By Assignment Attachment ID");
                throw ex;
            }
            return ResponceMdl;
        }

        /// <summary>
        /// Inserts a new attachment and returns its ID. As a side effect it also writes
        /// AssignmentName and AttachmentTypeName back onto the model passed in, so the caller can
        /// use them after the call.
        /// </summary>
        public int AddNewAssignmentAttachment(AssignmentAttachmentModel assignmentAttachmentModel)
        {
            int assignmentAttachmentId;
            try
            {
                var assignmentAttachmentData = new AssignmentAttachment();
                assignmentAttachmentData.AssignmentID = assignmentAttachmentModel.AssignmentID;
                // The ID is copied from the model as given; the value used afterwards is the one
                // the entity holds once AddNew has run.
                assignmentAttachmentData.AssignmentAttachmentID = assignmentAttachmentModel.AssignmentAttachmentID;
                assignmentAttachmentData.AttachmentTypeID = assignmentAttachmentModel.AttachmentTypeID;
                assignmentAttachmentData.AssignmentAttachmentPath = assignmentAttachmentModel.AssignmentAttachmentPath;
                assignmentAttachmentData.AttachmentName = assignmentAttachmentModel.AttachmentName;


                assignmentAttachmentData.CreatedUser = assignmentAttachmentModel.CreatedUser;
                // CreatedAt is stamped with local server time here rather than taken from the
                // model. UpdatedAt is not set at all.
                assignmentAttachmentData.CreatedAt = DateTime.Now;
                assignmentAttachmentData.UpdatedUser = assignmentAttachmentModel.UpdatedUser;

                AddNew(assignmentAttachmentData);

                // These lookups run after the insert and read the names by the IDs stored on the
                // entity. They fill the model so that both names can go into the rebuilt file name
                // below.
                assignmentAttachmentModel.AssignmentName = dataContext.Assignments.FirstOrDefault(i => i.AssignmentID == assignmentAttachmentData.AssignmentID).AssignmentName;
                assignmentAttachmentModel.AttachmentTypeName = dataContext.AttachmentTypes.FirstOrDefault(at => at.AttachmentTypeID == assignmentAttachmentData.AttachmentTypeID).AttachmentTypeName;

                // The row is fetched again by the entity's ID. If it is not found, the stored
                // AttachmentName keeps the value the caller supplied.
                var attach_Det = dataContext.AssignmentAttachments.FirstOrDefault(ia => ia.AssignmentAttachmentID == assignmentAttachmentData.AssignmentAttachmentID);
                string attach_Path = "";
                string AttachName = "";

                if (attach_Det != null)
                {
                    // Takes the text after the last dot as the extension, so "wa.doc" gives "doc".
                    // A name with no dot yields the whole name.
                    AttachName = attach_Det.AttachmentName.Split('.').Last();//wa.doc
                    // Builds "ID_AssignmentName_TypeName.ext". For example, ID 42, assignment
                    // "Essay", type "Video" and "wa.doc" give "42_Essay_Video.doc". The result
                    // replaces AttachmentName; AssignmentAttachmentPath is not changed.
                    attach_Path = assignmentAttachmentData.AssignmentAttachmentID.ToString() + '_' + assignmentAttachmentModel.AssignmentName + '_' + assignmentAttachmentModel.AttachmentTypeName + '.' + AttachName;
                    attach_Det.AttachmentName = attach_Path;
                    // Marking the entry Modified and calling SaveChanges commits the rename as a
                    // second save after the insert.
                    dataContext.Entry(attach_Det).State = System.Data.Entity.EntityState.Modified;
                    dataContext.SaveChanges();
                }

                assignmentAttachmentId = assignmentAttachmentData.AssignmentAttachmentID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds a readable list of the properties that failed validation, for the error
                // log. Each entity's header line reassigns errMsg, so the logged text holds only
                // the last entity's header and errors.
                string errMsg = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errMsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {

                        errMsg = errMsg + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling eLog = new ErrorLogHandling();
                eLog.SaveError("", "System", "AssignmentAttachmentRepository/AddNewAssignmentAttachment",
                   dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errMsg);
                // The validation exception is rethrown after logging, so the caller still sees the
                // failure.
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling eLog = new ErrorLogHandling();
                eLog.SaveError("", "System", "AssignmentAttachmentRepository/AddNewAssignmentAttachment",
                   ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Assignment Attachment");
                throw ex;
            }
            return assignmentAttachmentId;
        }

        /// <summary>
        /// Returns true both when the row was deleted and when no row had this ID. The only other
        /// outcome is an exception.
        /// </summary>
        public bool DeleteAssignmentAttachment(int assignmentAttachmentId)
        {
            try
            {
                // Finds the row through the base repository's GetBy with a predicate on the
                // attachment ID.
                var assignmentAttachmentData = GetBy(ia => ia.AssignmentAttachmentID == assignmentAttachmentId);

                if (assignmentAttachmentData != null)
                {
                    Delete(assignmentAttachmentData);

                }
                return true;
            }
            catch (Exception ex)
            {

                ErrorLogHandling eLog = new ErrorLogHandling();
                eLog.SaveError("", "System", "AssignmentAttachmentRepository/DeleteAssignmentAttachment",
                   ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Assignment Attachment");
                throw ex;
            }
        }

        /// <summary>
        /// Saving video URL Path in the DB after successfully uploaded
        /// </summary>
        public bool UpdateAssignmentAttachement(int FileId, string exportFilePath)
        {
            try
            {
                // Looks up the row by its ID. The assignment of the same ID back onto it leaves
                // the key unchanged.
                var lm_upd = dataContext.AssignmentAttachments.FirstOrDefault(q => q.AssignmentAttachmentID == FileId);
                lm_upd.AssignmentAttachmentID = FileId;
                lm_upd.AssignmentAttachmentPath = "https://player.vimeo.com/video/" + exportFilePath;
                // Saves through the base repository's Update, so the change goes through the same
                // path as other updates in this repository.
                base.Update(lm_upd);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException DbEx)
            {
                // Validation failures are logged with per-property details, as in
                // AddNewAssignmentAttachment. As there, errMsg keeps only the last entity's
                // entries.
                string errMsg = string.Empty;
                foreach (var validationErrors in DbEx.EntityValidationErrors)
                {
                    errMsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {

                        errMsg = errMsg + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling eLog = new ErrorLogHandling();
                eLog.SaveError("", "System", "IssueAttachmentRepository/UpdateAssignmentAttachement",
                   DbEx.StackTrace.ToString(), DbEx.Message.ToString(), errMsg);
                // Unlike the other methods, a validation failure here is reported by returning
                // false instead of rethrowing. Callers must check the result.
                return false;
            }

            catch (Exception ex)
            {
                // Any other exception is rethrown without being logged.
                throw ex;
            }
        }
    }
}
