/*
 * Reads and writes issue comments between the database entities and the IssueCommentModel type
 * that callers use. The two reads project rows straight into models in the query and fill UserName
 * with the creator's display name from the Users table. The add and update methods copy model
 * fields onto an IssueComment entity, stamp a time, and hand the entity to the base repository's
 * AddNew or Update. Each method catches every exception, writes it through ErrorLogHandling with a
 * method-specific location string, and rethrows it, so callers still see each failure.
 */
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Data.Entity.Validation;

namespace CalvoVio.Model.Repository
{
    public class IssueCommentRepository : BaseRepository<IssueComment, CalvoVioDBContext>, IIssueCommentRepository
    {
        /// <summary>
        /// Returns every comment of the given issue, newest first, or an empty list when the issue
        /// has none.
        /// </summary>
        public IList<IssueCommentModel> GetIssueCommentByIssueID(int issueId)
        {
            List<IssueCommentModel> lstIssueComments = null;
            ErrorLogHandling errorLoging = null;
            IList<IssueCommentModel> issueComments = null;
            try
            {
                // The projection runs inside the query, so the user lookup becomes a subquery per
                // comment; UserName is null when no user matches CreatedUser.
                lstIssueComments = dataContext.IssueComments.Where(i => i.IssueID == issueId).Select(i => new IssueCommentModel()
                {
                    IssueID = i.IssueID,
                    CommentDescription = i.CommentDescription,
                    IssueCommentID = i.IssueCommentID,
                    CreatedAt = i.CreatedAt,
                    CreatedUser = i.CreatedUser,
                    UserName = dataContext.Users.Where(u => u.UserID == i.CreatedUser).Select(u => u.DisplayName).FirstOrDefault(),
                    UpdatedAt = i.UpdatedAt,
                    UpdatedUser = i.UpdatedUser,
                }).ToList();
                //// Arranging by date desc
                lstIssueComments = lstIssueComments.OrderByDescending(ic => ic.CreatedAt).ToList();
                // The sort runs in memory after ToList, so ties on CreatedAt keep the order the
                // database returned.
                issueComments = lstIssueComments;
            }
            catch (Exception ex)
            {
                // A logging object is made only when a failure occurs; after logging, the
                // exception is thrown on to the caller.
                errorLoging = new ErrorLogHandling();
                errorLoging.SaveError(string.Empty, "System", "IssueCommentRepository/GetIssueCommentByIssueID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Issue Comment By Issue ID");
                throw ex;
            }

            return issueComments;
        }


        /// <summary>
        /// To add new issue comment
        /// </summary>
        /// <param name="issueCommentModel">instance to Issue Comment Model</param>
        /// <returns>id of the new issue comment</returns>
        public int AddNewIssueComment(IssueCommentModel issueCommentModel)
        {
            IssueComment issueComment;
            string Validationerrormessage;
            ErrorLogHandling errorLoging = null;
            ErrorLogHandling errorLogDB = null;

            try
            {
                // A fresh entity is built rather than one being looked up, so any existing row
                // with the same ID is not reused here.
                issueComment = new IssueComment();
                issueComment.IssueID = issueCommentModel.IssueID;
                // The model's IssueCommentID is copied as is; whether the stored ID comes from
                // this value or from the database depends on AddNew and the entity mapping.
                issueComment.IssueCommentID = issueCommentModel.IssueCommentID;
                issueComment.CommentDescription = issueCommentModel.CommentDescription;
                issueComment.CreatedUser = issueCommentModel.CreatedUser;
                // CreatedAt is stamped with the local time of the server, and any CreatedAt on the
                // model is ignored; UpdatedAt is left unset on insert.
                issueComment.CreatedAt = DateTime.Now;
                issueComment.UpdatedUser = issueCommentModel.UpdatedUser;

                this.AddNew(issueComment);
                // The ID is read back from the entity after AddNew, so it reflects whatever value
                // the entity holds once the base repository has saved it.
                return issueComment.IssueCommentID;
            }
            catch (DbEntityValidationException dbex)
            {
                // Builds one text from the entity validation errors, with one line per failed
                // property, so the log entry names the properties that failed.
                Validationerrormessage = string.Empty;
                foreach (var validationErrors in dbex.EntityValidationErrors)
                {
                    Validationerrormessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                                       validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // Example: one invalid CommentDescription adds a new line reading -
                        // Property: "CommentDescription", Error: followed by the validator's
                        // message.
                        Validationerrormessage += Environment.NewLine +
                                     string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                 validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                errorLoging = new ErrorLogHandling();
                errorLoging.SaveError(string.Empty, "System", "IssueCommentRepository/AddNewIssueComment", dbex.StackTrace.ToString(), dbex.Message.ToString(), Validationerrormessage);
                // This catch is listed before the general one, so validation failures are logged
                // with their property details and not with the generic text.
                throw dbex;
            }
            catch (Exception ex)
            {
                errorLogDB = new ErrorLogHandling();
                errorLogDB.SaveError(string.Empty, "System", "IssueCommentRepository/AddNewIssueComment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Issue Comment");
                throw ex;
            }
        }

        /// <summary>
        /// To delete issue Comment
        /// </summary>
        /// <param name="issuecommentId">issue Comment Id</param>
        public bool DeleteIssueComment(int issuecommentId)
        {
            IssueComment commentByID;
            ErrorLogHandling errorLoging = null;
            try
            {
                // Looks the comment up by its ID through the base repository before deleting.
                commentByID = this.GetBy(pc => pc.IssueCommentID == issuecommentId);
                // A missing comment is not treated as an error; nothing is deleted.
                if (commentByID != null)
                {
                    this.Delete(commentByID);
                }

                // Returns true both when a row was deleted and when no row had that ID, so a false
                // result never comes back; failures surface only as exceptions.
                return true;
            }
            catch (Exception ex)
            {
                errorLoging = new ErrorLogHandling();
                errorLoging.SaveError(string.Empty, "System", "IssueCommentRepository/DeleteIssueComment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Issue Comment");
                throw ex;
            }
        }

        /// <summary>
        /// To get Isssue Comment by Issue Comment ID
        /// </summary>
        /// <param name="issueCommentId">Isssue Comment ID</param>
        /// <returns>instance to Issue Comment Model</returns>
        public IssueCommentModel GetIssueCommentByIssueCommentID(int issueCommentId)
        {
            IssueCommentModel issueComment = null;
            ErrorLogHandling errorLoging = null;
            try
            {
                // Uses the same projection as the by-issue read, so both reads return models
                // filled in the same way.
                issueComment = dataContext.IssueComments.Where(i => i.IssueCommentID == issueCommentId).Select(i => new IssueCommentModel()
                {
                    IssueID = i.IssueID,
                    CommentDescription = i.CommentDescription,
                    IssueCommentID = i.IssueCommentID,
                    CreatedAt = i.CreatedAt,
                    CreatedUser = i.CreatedUser,
                    UserName = dataContext.Users.Where(u => u.UserID == i.CreatedUser).Select(u => u.DisplayName).FirstOrDefault(),
                    UpdatedAt = i.UpdatedAt,
                    UpdatedUser = i.UpdatedUser,
                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                errorLoging = new ErrorLogHandling();
                errorLoging.SaveError(string.Empty, "System", "IssueCommentRepository/GetIssueCommentByIssueCommentID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Issue Comment By Issue Comment ID");
                throw ex;
            }

            // Null when no comment has that ID.
            return issueComment;
        }

        /// <summary>
        /// to update Issue Comment
        /// </summary>
        /// <param name="issueCommentModel">issue Comment Model</param>
        /// <returns>true or fasle</returns>
        public bool UpdateIssueComment(IssueCommentModel issueCommentModel)
        {
            IssueComment issueComment;
            string Validationerrormessage;
            ErrorLogHandling errorLoging = null;
            ErrorLogHandling errorLogDB = null;

            try
            {
                // If no row has the model's ID, FirstOrDefault returns null and the next
                // assignment throws; that exception goes to the general catch, is logged and
                // rethrown.
                issueComment = dataContext.IssueComments.FirstOrDefault(i => i.IssueCommentID == issueCommentModel.IssueCommentID);
                issueComment.IssueID = issueCommentModel.IssueID;
                issueComment.IssueCommentID = issueCommentModel.IssueCommentID;
                issueComment.CommentDescription = issueCommentModel.CommentDescription;
                // Every field is overwritten from the model, including CreatedUser and CreatedAt,
                // so callers must send the original creation values or they will be changed in
                // storage.
                issueComment.CreatedUser = issueCommentModel.CreatedUser;
                issueComment.CreatedAt = issueCommentModel.CreatedAt;
                // UpdatedAt is always stamped here with the server's local time; any value on the
                // model is ignored.
                issueComment.UpdatedAt = DateTime.Now;
                issueComment.UpdatedUser = issueCommentModel.UpdatedUser;
                // The entity was loaded through dataContext, so Update works on the instance that
                // the context already tracks.
                this.Update(issueComment);
                // True is returned only after Update completes; any failure leaves by an exception
                // instead of false.
                return true;
            }
            catch (DbEntityValidationException dbex)
            {
                // Same message building as in AddNewIssueComment, logged under the update location
                // string.
                Validationerrormessage = string.Empty;
                foreach (var validationErrors in dbex.EntityValidationErrors)
                {
                    Validationerrormessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                                       validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        Validationerrormessage += Environment.NewLine +
                                     string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                 validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                errorLoging = new ErrorLogHandling();
                errorLoging.SaveError(string.Empty, "System", "IssueCommentRepository/UpdateIssueComment", dbex.StackTrace.ToString(), dbex.Message.ToString(), Validationerrormessage);
                throw dbex;
            }
            catch (Exception ex)
            {
                // Failures other than validation, including the missing-row case above, are logged
                // with a fixed description and rethrown.
                errorLogDB = new ErrorLogHandling();
                errorLogDB.SaveError(string.Empty, "System", "IssueCommentRepository/UpdateIssueComment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update_FlexChartSetting Issue Comment");
                throw ex;
            }
        }
    }
}
