/*
 * Reads and writes comment records through an Entity Framework context, turning ManageComment
 * entities into ManageCommentModel objects for callers and copying model fields back onto entities
 * when saving. Read methods query dataContext directly and do the projection inside the query,
 * while writes go through the inherited AddNew and Update helpers. Removal is a soft delete: the
 * row stays in the table with IsDeleted set and IsActive cleared, and the list queries leave such
 * rows out. Every method logs failures through ErrorLogHandling under its own method tag;
 * validation failures on add and update become 0 or false, and other exceptions are rethrown.
 */
using System;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;

using System.Linq.Expressions;

using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Bound to the ManageComment entity and CalvoVioDBContext through BaseRepository, which
    /// provides the dataContext, AddNew, Update, GetBy and GetifAny members used below.
    /// </summary>
    public class ManageCommentRepository : BaseRepository<ManageComment, CalvoVioDBContext>, IManageCommentRepository
    {
        #region GetData
        /// <summary>
        /// Get all Comments
        /// </summary>
        /// <returns>List of ManageCommentModel</returns>
        public IList<ManageCommentModel> GetAllComments()
        {
            // This stays null only on the exception path, which rethrows, so a caller that gets a
            // return value always gets a list, possibly empty.
            List<ManageCommentModel> comments = null;
            try
            {
                #region Get all commments
                #region New Code 14-03-2016 OrderBy
                // The filter and the projection run in the database. The first ToList loads the
                // rows, and OrderBy then sorts them in memory by CommentName with the default
                // string comparer, so a null name sorts ahead of every other name. Inactive
                // comments are included here; only rows with IsDeleted set are left out.
                comments = dataContext.ManageComments
                                                    .Where(com => com.IsDeleted == false)
                                                    .Select(m => new ManageCommentModel
                                                    {
                                                        CommentID = m.CommentID,
                                                        CommentName = m.CommentName,
                                                        CommentDescription = m.CommentDescription,
                                                        IsActive = m.IsActive,
                                                        IsUpdated = m.IsUpdated,
                                                        IsDeleted = m.IsDeleted,

                                                        CreatedAt = m.CreatedAt,
                                                        CreatedUser = m.CreatedUser,

                                                        UpdatedAt = m.UpdatedAt,
                                                        UpdatedUser = m.UpdatedUser
                                                    }).ToList()
                                                    .OrderBy(c => c.CommentName)
                                                    .ToList<ManageCommentModel>();
                #endregion

                #endregion
            }
            catch (Exception ex)
            {
                ErrorLogHandling eloghand = new ErrorLogHandling();
                // The record is saved with an empty first argument and "System", followed by the
                // method tag, stack trace, message and a fixed description; the same pattern is
                // used in every catch block below.
                eloghand.SaveError("", "System", "ManageCommentRepository/GetAllComments", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Comments");
                throw ex;
            }
            return comments;
        }

        /// <summary>
        /// Get Comment by Comment ID
        /// </summary>
        /// <param name="commentID">CommentID</param>
        /// <returns>ManageCommentModel</returns>
        public ManageCommentModel GetCommentByCommentID(int commentID)
        {
            // Remains null when no row has the given ID, so callers must check for null before
            // using the result.
            ManageCommentModel comment = null;
            try
            {
                #region Get Comments By CommentID
                #region New Code Without ToList()
                // There is no IsDeleted filter here, so a soft-deleted comment is still returned
                // by its ID. FirstOrDefault yields null when nothing matches.
                comment = dataContext.ManageComments
                                                        .Where(com => com.CommentID == commentID)
                                                        .Select(m => new ManageCommentModel
                                                        {
                                                            CommentID = m.CommentID,
                                                            CommentName = m.CommentName,
                                                            CommentDescription = m.CommentDescription,
                                                            IsActive = m.IsActive,
                                                            IsUpdated = m.IsUpdated,
                                                            IsDeleted = m.IsDeleted,

                                                            CreatedAt = m.CreatedAt,
                                                            CreatedUser = m.CreatedUser,

                                                            UpdatedAt = m.UpdatedAt,
                                                            UpdatedUser = m.UpdatedUser
                                                        }).FirstOrDefault<ManageCommentModel>();
                #endregion

                #endregion
            }
            catch (Exception ex)
            {
                ErrorLogHandling eloghand = new ErrorLogHandling();
                eloghand.SaveError("", "System", "ManageCommentRepository/GetCommentsByCommentID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Comments By CommentID in Manage Comment Repository");
                throw ex;
            }
            return comment;
        }
        #endregion

        #region POST
        /// <summary>
        /// Add New Comment
        /// </summary>
        /// <param name="commentModel">ManageCommentModel</param>
        /// <returns>CommentID</returns>
        public int AddNewComments(ManageCommentModel commentModel)
        {
            try
            {
                #region Create new Comment
                // CommentID is not copied from the model, so the new row's key does not come from
                // the caller.
                ManageComment comment = new ManageComment();

                comment.CommentName = commentModel.CommentName;
                comment.CommentDescription = commentModel.CommentDescription;
                comment.CreatedUser = commentModel.CreatedUser;
                comment.UpdatedUser = commentModel.UpdatedUser;
                comment.IsActive = commentModel.IsActive;
                // The deleted and updated flags are always set to false for a new row, whatever
                // the model holds. CreatedAt uses server local time, and UpdatedAt is left unset
                // until the first update.
                comment.IsDeleted = false;
                comment.IsUpdated = false;
                comment.CreatedAt = System.DateTime.Now;
                #endregion

                // Add New Comment to DataBase
                AddNew(comment);

                // The ID is read from the entity after AddNew returns, so it is whatever key the
                // entity holds at that point.
                return comment.CommentID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // The text is built from each failed entity and the property errors under it, and
                // it is stored as the description of the error log entry.
                string errorMessages = string.Empty;

                foreach (DbEntityValidationResult validationError in dbEx.EntityValidationErrors)
                {
                    errorMessages = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:"
                                                    , validationError.Entry.Entity.GetType().Name, validationError.Entry.State);
                    foreach (DbValidationError err in validationError.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", err.PropertyName, err.ErrorMessage);
                    }
                }

                ErrorLogHandling eloghand = new ErrorLogHandling();
                eloghand.SaveError("", "System", "ManageCommentRepository/AddNewComments", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);

                // On a validation failure the method returns 0 instead of throwing, so callers
                // must treat 0 as "not saved".
                return 0;
            }
            catch (Exception ex)
            {
                ErrorLogHandling eloghand = new ErrorLogHandling();
                eloghand.SaveError("", "System", "ManageCommentRepository/AddNewComments", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Comments in Manage Comment Repository");
                throw ex;
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Confirm to Update Comment
        /// </summary>
        /// <param name="commentModel">ManageCommentModel</param>
        /// <returns></returns>
        public bool UpdateComments(ManageCommentModel commentModel)
        {
            try
            {
                #region Update Comment
                // The entity is loaded through the context and then modified before it is handed
                // to Update, so only the columns assigned below change.
                ManageComment managecomment = dataContext.ManageComments.FirstOrDefault(commentobj => commentobj.CommentID == commentModel.CommentID);

                if (managecomment != null)
                {
                    // This writes back the same ID that the lookup matched, so the key does not
                    // change.
                    managecomment.CommentID = commentModel.CommentID;
                    managecomment.CommentName = commentModel.CommentName;
                    managecomment.CommentDescription = commentModel.CommentDescription;

                    // CreatedUser is overwritten from the model, so a caller must pass the
                    // original creator to keep it. CreatedAt is not touched.
                    managecomment.CreatedUser = commentModel.CreatedUser;
                    managecomment.UpdatedUser = commentModel.UpdatedUser;
                    managecomment.IsActive = commentModel.IsActive;
                    // IsDeleted is forced back to false, so updating a soft-deleted comment
                    // restores it, with IsActive taken from the model.
                    managecomment.IsDeleted = false;
                    managecomment.IsUpdated = true;
                    managecomment.UpdatedAt = System.DateTime.Now;
                    #endregion

                    // Update Comment
                    Update(managecomment);
                    return true;
                }

                // False here means no row has the model's CommentID.
                return false;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Same message building as in AddNewComments, but tagged with this method's name.
                string errorMessages = string.Empty;

                foreach (DbEntityValidationResult validationError in dbEx.EntityValidationErrors)
                {
                    errorMessages = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:"
                                                    , validationError.Entry.Entity.GetType().Name, validationError.Entry.State);
                    foreach (DbValidationError err in validationError.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", err.PropertyName, err.ErrorMessage);
                    }
                }

                ErrorLogHandling eloghand = new ErrorLogHandling();
                eloghand.SaveError("", "System", "ManageCommentRepository/UpdateComments", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);

                // A validation failure also returns false, so callers cannot tell it apart from a
                // missing comment by the return value alone.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling eloghand = new ErrorLogHandling();
                eloghand.SaveError("", "System", "ManageCommentRepository/UpdateComments", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Comments in Manage Comment Repository");
                throw ex;
            }
        }
        #endregion

        #region isCommentExist
        /// <summary>
        /// Confirm to Check Comment Name is Already Exists or Not
        /// </summary>
        /// <param name="commentID">CommentNumber</param>
        /// <param name="commentName">CommentName</param>
        /// <returns></returns>
        public bool IsCommentExists(int commentID, string commentName)
        {
            try
            {
                #region Is Comment Exists
                // Checks whether any other comment already uses the name by excluding the row's
                // own ID. For example, with ID 5 and name "Late", a row 5 named "Late" does not
                // count but a row 7 named "Late" does. The predicate has no IsDeleted test, so
                // names of soft-deleted comments also count as taken.
                return (GetifAny(c => c.CommentID != commentID && c.CommentName == commentName));
                #endregion
            }
            catch (Exception ex)
            {
                ErrorLogHandling eloghand = new ErrorLogHandling();
                eloghand.SaveError("", "System", "ManageCommentRepository/IsCommentExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Comment Exists Or Not in Manage Comment Repository");
                throw ex;
            }
        }
        #endregion

        #region Delete
        /// <summary>
        /// Confirm to Delete Comment
        /// </summary>
        /// <param name="commentID">CommentNumber</param>
        /// <returns></returns>
        public bool DeleteComment(int commentID)
        {
            try
            {
                #region Delete (Update) Comment
                // GetBy finds the comment by ID. A null result means there is nothing to delete,
                // and the method returns false.
                ManageComment comment = GetBy(fc => fc.CommentID == commentID);

                if (comment != null)
                {
                    // The lookup uses the same table and key as the GetBy call above, so for any
                    // comment found there this returns a row and the comment is marked deleted.
                    ManageComment checkIfRelationshipExists = dataContext.ManageComments.Where(c => c.CommentID == comment.CommentID).FirstOrDefault();

                    if (checkIfRelationshipExists != null)
                    {
                        // This is a soft delete: the row is kept, and clearing IsActive also
                        // removes it from GetAllActiveComments.
                        comment.IsDeleted = true;
                        comment.IsActive = false;
                        Update(comment);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // False here means no comment has the given ID.
                    return false;
                }
                #endregion
            }
            catch (Exception ex)
            {
                ErrorLogHandling eloghand = new ErrorLogHandling();
                eloghand.SaveError("", "System", "ManageCommentRepository/DeleteComment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Comment in Manage Comment Repository");
                throw ex;
            }
        }
        #endregion

        #region Add this for temp
        /// <summary>
        /// Does the same soft delete as DeleteComment using a single lookup. It does not check
        /// whether the row is already deleted, so calling it again on the same ID returns true
        /// again.
        /// </summary>
        public bool UpdateIsDeletedComment(int commentID)
        {
            try
            {
                ManageComment managecomment = dataContext.ManageComments.FirstOrDefault(l => l.CommentID == commentID);

                if (managecomment != null)
                {
                    managecomment.IsDeleted = true;
                    managecomment.IsActive = false;
                    // Update Comment
                    Update(managecomment);
                    return true;
                }

                // False only when no row has the given ID.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling eloghand = new ErrorLogHandling();
                eloghand.SaveError("", "System", "ManageCommentRepository/UpdateIsDeletedComment", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted Comment");
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Get All Active Comments
        /// </summary>
        /// <returns>List of ManageCommentModel</returns>
        public IList<ManageCommentModel> GetAllActiveComments()
        {
            // As in GetAllComments, this is null only when an exception is thrown and then
            // rethrown.
            List<ManageCommentModel> comments = null;
            try
            {
                #region Get all commments
                #region New Code 14-03-2016 OrderBy
                // Filters on IsActive alone. Both delete methods clear IsActive, so soft-deleted
                // rows drop out too, while an inactive comment that is not deleted is also left
                // out. The sort by CommentName happens in memory after the first ToList, as in
                // GetAllComments.
                comments = dataContext.ManageComments
                                                    .Where(com => com.IsActive == true)
                                                    .Select(m => new ManageCommentModel
                                                    {
                                                        CommentID = m.CommentID,
                                                        CommentName = m.CommentName,
                                                        CommentDescription = m.CommentDescription,
                                                        IsActive = m.IsActive,
                                                        IsUpdated = m.IsUpdated,
                                                        IsDeleted = m.IsDeleted,

                                                        CreatedAt = m.CreatedAt,
                                                        CreatedUser = m.CreatedUser,

                                                        UpdatedAt = m.UpdatedAt,
                                                        UpdatedUser = m.UpdatedUser
                                                    }).ToList()
                                                    .OrderBy(c => c.CommentName)
                                                    .ToList<ManageCommentModel>();
                #endregion

                #endregion
            }
            catch (Exception ex)
            {
                ErrorLogHandling eloghand = new ErrorLogHandling();
                eloghand.SaveError("", "System", "ManageCommentRepository/GetAllActiveComments", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Active Comments");
                throw ex;
            }
            return comments;
        }
    }
}
