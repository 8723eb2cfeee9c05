/*
 * Reads, adds, deletes and updates release attachment rows through the inherited dataContext and
 * the BaseRepository helpers, and hands results to callers as ReleaseAttachmentModel objects. The
 * two read methods project rows straight into models inside the query. The add, delete and update
 * methods work on ReleaseAttachment entities through AddNew, GetBy, Delete and Update. Each method
 * logs a failure through ErrorLogHandling with its own location string. The reads and the add then
 * rethrow, while delete and update catch the error and return false.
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
    /// The generic base fixes the entity type and context and supplies dataContext and the AddNew,
    /// GetBy, Delete and Update helpers used below.
    /// </summary>
    public class ReleaseAttachmentRepository : BaseRepository<ReleaseAttachment, CalvoVioDBContext>, IReleaseAttachmentRepository
    {
        /// <summary>
        /// Returns the attachments of one release, sorted by AttachmentName; a release with no
        /// attachments yields an empty list, not null.
        /// </summary>
        public IList<ReleaseAttachmentModel> GetReleaseAttachmentByReleaseID(int releaseId)
        {

            try
            {
                // The projection runs inside the query, so only the listed columns are copied, and
                // the sort is part of the query that ToList runs.
                var result = (from releaseattchment in dataContext.ReleaseAttachments
                              where releaseattchment.ReleaseID == releaseId
                              select new ReleaseAttachmentModel
                              {
                                  ReleaseAttachmentID = releaseattchment.ReleaseAttachmentID,
                                  ReleaseAttachmentPath = releaseattchment.ReleaseAttachmentPath,
                                  ReleaseID = releaseattchment.ReleaseID,
                                  AttachmentName = releaseattchment.AttachmentName,
                                  CreatedAt = releaseattchment.CreatedAt,
                                  CreatedUser = releaseattchment.CreatedUser,
                                  UpdatedAt = releaseattchment.UpdatedAt,
                                  UpdatedUser = releaseattchment.UpdatedUser
                              }).OrderBy(q => q.AttachmentName).ToList();
                return result;
            }
            catch (Exception ex)
            {
                // Logs the stack trace and message under this method's location string, then
                // rethrows so the caller still sees the failure.
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "ReleaseAttachmentRepository/GetReleaseAttachmentByReleaseID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Release Attachment By Release ID");
                throw ex;
            }
        }

        /// <summary>
        /// Looks up one attachment by its key; FirstOrDefault returns null when no row has that ID.
        /// </summary>
        public ReleaseAttachmentModel GetReleaseAttachmentByReleaseAttachmentID(int releaseAttachmentId)
        {
            try
            {

                var result = (from releaseattchment in dataContext.ReleaseAttachments
                              where releaseattchment.ReleaseAttachmentID == releaseAttachmentId
                              select new ReleaseAttachmentModel
                              {
                                  ReleaseAttachmentID = releaseattchment.ReleaseAttachmentID,
                                  ReleaseAttachmentPath = releaseattchment.ReleaseAttachmentPath,
                                  ReleaseID = releaseattchment.ReleaseID,
                                  AttachmentName = releaseattchment.AttachmentName,
                                  CreatedAt = releaseattchment.CreatedAt,
                                  CreatedUser = releaseattchment.CreatedUser,
                                  UpdatedAt = releaseattchment.UpdatedAt,
                                  UpdatedUser = releaseattchment.UpdatedUser
                              }).FirstOrDefault();
                return result;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "ReleaseAttachmentRepository/GetReleaseAttachmentByReleaseAttachmentID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Release Attachment By Release Attachment ID");
                throw ex;
            }
        }

        /// <summary>
        /// Copies the caller's fields onto a new entity, stamps CreatedAt and returns the ID the
        /// entity holds after AddNew; UpdatedAt is not set here.
        /// </summary>
        public int AddNewReleaseAttachment(ReleaseAttachmentModel releaseAttachmentModel)
        {
            int returnValue = 0;
            try
            {
                var newReleaseAttachment = new ReleaseAttachment();
                {
                    newReleaseAttachment.ReleaseID = releaseAttachmentModel.ReleaseID;
                    newReleaseAttachment.ReleaseAttachmentPath = releaseAttachmentModel.ReleaseAttachmentPath;
                    newReleaseAttachment.AttachmentName = releaseAttachmentModel.AttachmentName;
                    newReleaseAttachment.CreatedUser = releaseAttachmentModel.CreatedUser;
                    // CreatedAt comes from the local clock, not from the model, so any value the
                    // caller put in the model's CreatedAt is ignored.
                    newReleaseAttachment.CreatedAt = DateTime.Now;
                    newReleaseAttachment.UpdatedUser = releaseAttachmentModel.UpdatedUser;
                }
                AddNew(newReleaseAttachment);
                // The key is read back from the entity after AddNew, so if AddNew leaves it
                // unassigned the caller gets the default of 0.
                returnValue = newReleaseAttachment.ReleaseAttachmentID;
                return returnValue;
            }
            catch (DbEntityValidationException ex)
            {
                // Validation failures get their own handler so the log carries the entity type,
                // its state and the property-level messages instead of the generic text.
                string erroMsg = string.Empty;  //DB exception handling
                foreach (var eve in ex.EntityValidationErrors)
                {
                    erroMsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        erroMsg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "ReleaseAttachmentRepository/AddNewReleaseAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), erroMsg);
                throw ex;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "ReleaseAttachmentRepository/AddNewReleaseAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Release Attachment");
                throw ex;
            }
        }

        /// <summary>
        /// Returns true whether or not a row matched the ID; false means an exception was caught
        /// and logged instead of being rethrown.
        /// </summary>
        public bool DeleteReleaseAttachment(int releaseAttachmentId)
        {
            try
            {
                // A null result means no row has this ID, so Delete is skipped and the method
                // still reports true.
                var result = GetBy(qa => qa.ReleaseAttachmentID == releaseAttachmentId);
                if (result != null)
                    Delete(result);
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "ReleaseAttachmentRepository/DeleteReleaseAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Release Attachment");
                return false;
            }
        }
        /// <summary>
        /// Replaces the stored path of one attachment with a player URL built from filePath; any
        /// failure is logged and reported as false rather than thrown.
        /// </summary>
        public bool UpdateReleaseAttachment(int fileId, string filePath)
        {
            try
            {
                // When no row has fileId, attachment is null and the next line throws, which the
                // general catch below turns into a false result.
                ReleaseAttachment attachment = dataContext.ReleaseAttachments.FirstOrDefault(q => q.ReleaseAttachmentID == fileId);
                // Assigns the key the row was just found by, so the ID stays the same.
                attachment.ReleaseAttachmentID = fileId;
                // filePath is appended to a fixed URL prefix, so a value such as 12345 is stored
                // as that prefix followed by 12345, and the earlier path is overwritten.
                attachment.ReleaseAttachmentPath = "https://player.vimeo.com/video/" + filePath;
                Update(attachment);
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                string erroMsg = string.Empty;  //DB exception handling
                foreach (var eve in ex.EntityValidationErrors)
                {
                    erroMsg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        erroMsg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "ReleaseAttachmentRepository/UpdateReleaseAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), erroMsg);
                // Unlike in AddNewReleaseAttachment, a validation failure here is logged and
                // turned into false rather than rethrown.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "ReleaseAttachmentRepository/UpdateReleaseAttachment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateReleaseAttachment");
                return false;
            }
        }

    }
}
