/*
 * Reads and writes release comments through the Entity Framework context inherited from
 * BaseRepository, and maps ReleaseComment rows to ReleaseCommentModel objects. The two read
 * methods project each row together with its creator's display name, which they look up in Users
 * by CreatedUser. Adding, updating and deleting go through the base class's AddNew, Update, GetBy
 * and Delete. Every method catches any exception, records it through ErrorLogHandling.SaveError
 * with a route string naming the method, and then rethrows it. The add and update methods also
 * catch entity validation failures separately and log their property messages.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;

namespace CalvoVio.Model.Repository
{
    public class ReleaseCommentRepository : BaseRepository<ReleaseComment, CalvoVioDBContext>, IReleaseCommentRepository
    {
        /// <summary>
        /// Returns every comment of one release, newest first; a release ID with no comments gives
        /// an empty list.
        /// </summary>
        public IList<ReleaseCommentModel> GetReleaseCommentByReleaseID(int releaseId)
        {
            List<ReleaseCommentModel> returnModels;
            ErrorLogHandling errorLog;
            try
            {
                // The whole projection, including the nested Users lookup, is translated into one
                // query, so UserName comes from a correlated subquery and is null when no user has
                // the CreatedUser ID.
                IList<ReleaseCommentModel> list = dataContext.ReleaseComments.Where(i => i.ReleaseID == releaseId).Select(i => new ReleaseCommentModel
                {
                    ReleaseID = i.ReleaseID,
                    Description = i.Description,
                    ReleaseCommentID = i.ReleaseCommentID,
                    CreatedAt = i.CreatedAt,
                    CreatedUser = i.CreatedUser,
                    UserName = dataContext.Users.Where(u => u.UserID == i.CreatedUser).Select(u => u.DisplayName).FirstOrDefault(),
                    UpdatedAt = i.UpdatedAt,
                    UpdatedUser = i.UpdatedUser
                }).ToList();
                // Sorting happens in memory after the query has run; comments created at 09:00 and
                // 11:00 come back as 11:00 then 09:00.
                returnModels = list.OrderByDescending(ic => ic.CreatedAt).ToList();
                return returnModels;
            }
            catch (Exception ex)
            {
                // The error is stored with an empty first argument and the user "System", then
                // rethrown so that callers still see the failure.
                errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ReleaseCommentRepository/GetReleaseCommentByReleaseID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Release Comment By Release ID");
                throw ex;
            }
        }

        /// <summary>
        /// Builds the new entity only from the model's ReleaseID, Description and CreatedUser, so
        /// any ID, UpdatedAt or UpdatedUser set on the model is ignored. CreatedAt always takes the
        /// server's local time.
        /// </summary>
        public int AddNewReleaseComment(ReleaseCommentModel releaseCommentModel)
        {
            ReleaseComment release;
            string ErrorResult;
            ErrorLogHandling errorLog;
            try
            {
                release = new ReleaseComment();
                release.ReleaseID = releaseCommentModel.ReleaseID;
                release.Description = releaseCommentModel.Description;
                release.CreatedUser = releaseCommentModel.CreatedUser;
                release.CreatedAt = DateTime.Now;
                this.AddNew(release);
                // The returned value is whatever ReleaseCommentID the entity holds once AddNew has
                // returned.
                return release.ReleaseCommentID;
            }
            catch (DbEntityValidationException ex)
            {
                // Turns the validation failure into readable text, with one line per failing
                // property, such as "- Property: "Description", Error: ..." under a header naming
                // the entity type and its state.
                ErrorResult = string.Empty;
                foreach (var entityValidationErrors in ex.EntityValidationErrors)
                {
                    ErrorResult = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", entityValidationErrors.Entry.Entity.GetType().Name, entityValidationErrors.Entry.State);
                    foreach (var validationError in entityValidationErrors.ValidationErrors)
                    {
                        ErrorResult += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ReleaseCommentRepository/AddNewReleaseComment", ex.StackTrace.ToString(), ex.Message.ToString(), ErrorResult);
                throw ex;
            }
            catch (Exception ex)
            {
                errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ReleaseCommentRepository/AddNewReleaseComment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Release Comment");
                throw ex;
            }
        }

        /// <summary>
        /// Looks the comment up by ID and deletes it if found. The method returns true even when no
        /// comment matched, so the result does not tell whether a row was removed.
        /// </summary>
        public bool DeleteReleaseComment(int releasecommentId)
        {
            ReleaseComment submission;
            ErrorLogHandling errorLog;
            try
            {
                submission = GetBy(pc => pc.ReleaseCommentID == releasecommentId);
                if (submission != null)
                {
                    Delete(submission);
                }
                return true;
            }
            catch (Exception ex)
            {
                errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ReleaseCommentRepository/DeleteReleaseComment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Release Comment");
                throw ex;
            }
        }

        /// <summary>
        /// Returns the one comment with this ID, mapped the same way as the list method including
        /// UserName, or null when none exists.
        /// </summary>
        public ReleaseCommentModel GetReleaseCommentByReleaseCommentID(int releaseCommentId)
        {
            ErrorLogHandling errorLog;
            ReleaseCommentModel returnModel;
            try
            {
                returnModel = dataContext.ReleaseComments.Where(i => i.ReleaseCommentID == releaseCommentId).Select(i => new ReleaseCommentModel
                {
                    ReleaseID = i.ReleaseID,
                    Description = i.Description,
                    ReleaseCommentID = i.ReleaseCommentID,
                    CreatedAt = i.CreatedAt,
                    CreatedUser = i.CreatedUser,
                    UserName = dataContext.Users.Where(u=>u.UserID== i.CreatedUser).Select(u => u.DisplayName).FirstOrDefault(),
                    UpdatedAt = i.UpdatedAt,
                    UpdatedUser = i.UpdatedUser
                }).FirstOrDefault();
                return returnModel;
            }
            catch (Exception ex)
            {
                errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ReleaseCommentRepository/GetReleaseCommentByReleaseCommentID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Release Comment By Release Comment ID");
                throw ex;
            }
        }

        /// <summary>
        /// Copies every field from the model onto the stored entity, including CreatedUser and
        /// CreatedAt, so the caller must send the original creation values or they are overwritten.
        /// UpdatedAt is set to local time here rather than taken from the model.
        /// </summary>
        public bool UpdateReleaseComment(ReleaseCommentModel releaseCommentModel)
        {
            ReleaseComment buyer;
            string ErrorResult;
            ErrorLogHandling errorLog;
            try
            {
                buyer = dataContext.ReleaseComments.FirstOrDefault(i => i.ReleaseCommentID == releaseCommentModel.ReleaseCommentID);
                buyer.ReleaseID = releaseCommentModel.ReleaseID;
                buyer.ReleaseCommentID = releaseCommentModel.ReleaseCommentID;
                buyer.Description = releaseCommentModel.Description;
                buyer.CreatedUser = releaseCommentModel.CreatedUser;
                buyer.CreatedAt = releaseCommentModel.CreatedAt;
                buyer.UpdatedAt = DateTime.Now;
                buyer.UpdatedUser = releaseCommentModel.UpdatedUser;
                // The changed entity is handed to the base class's Update, and true is returned
                // once that call finishes without throwing.
                Update(buyer);
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                // Formats the validation errors in the same way as AddNewReleaseComment before
                // logging them under this method's route.
                ErrorResult = string.Empty;
                foreach (var entityValidationErrors in ex.EntityValidationErrors)
                {
                    ErrorResult = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", entityValidationErrors.Entry.Entity.GetType().Name, entityValidationErrors.Entry.State);
                    foreach (var validationError in entityValidationErrors.ValidationErrors)
                    {
                        ErrorResult += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }

                }
                errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ReleaseCommentRepository/UpdateReleaseComment", ex.StackTrace.ToString(), ex.Message.ToString(), ErrorResult);
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure is logged with a fixed description and then rethrown unchanged
                // to the caller.
                errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "ReleaseCommentRepository/UpdateReleaseComment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update_FlexChartSetting Release Comment");
                throw ex;
            }
        }
    }
}
