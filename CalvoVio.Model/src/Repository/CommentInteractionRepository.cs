/*
 * Reads and writes comment interaction records, turning CommentInteraction entities from
 * CalvoVioDBContext into CommentInteractionModel objects and back. Reads come from two sources: a
 * stored procedure for the full list of non-deleted records, and LINQ queries on
 * dataContext.CommentInteractions for the active list and for single lookups. Writes copy model
 * fields onto an entity and pass it to the inherited AddNew, Update or Delete helpers. Removal is
 * offered both as a hard delete and as a soft delete that flips IsDeleted and IsActive. Most
 * methods log any failure through ErrorLogHandling.SaveError and then rethrow; add and update log
 * only entity validation failures.
 */
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using System;
using System.Linq.Expressions;
using Newtonsoft.Json;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// dataContext and the AddNew, Update, Delete, GetBy and GetifAny helpers are not declared
    /// here, so they come from BaseRepository bound to CommentInteraction and CalvoVioDBContext.
    /// </summary>
    public class CommentInteractionRepository : BaseRepository<CommentInteraction, CalvoVioDBContext>, ICommentInteractionRepository
    {
        public IList<CommentInteractionModel> GetAllCommentInteractions()
        {
            List<CommentInteractionModel> objResult = null;

            try
            {
                // ToList runs the stored procedure and loads every row into memory, so the filter
                // and sort that follow run in C# and soft-deleted rows are still read before being
                // dropped. A null IsDeleted counts as not deleted. This is the only getter that
                // fills SecurityKeyName, and it sorts on it; the default string comparer puts null
                // names first.
                objResult = dataContext.Database.SqlQuery<CommentInteractionModel>("dbo.GetAllCommentInteractions").ToList()
                    .Where(commentinteractiondata => commentinteractiondata.IsDeleted == false
                        || commentinteractiondata.IsDeleted == null)
                    .Select(commentinteractiondata => new CommentInteractionModel
                    {
                        CommentInteractionID = commentinteractiondata.CommentInteractionID,
                        CommentName = commentinteractiondata.CommentName,
                        CommentDescription = commentinteractiondata.CommentDescription,
                        IsActive = commentinteractiondata.IsActive,
                        IsUpdated = commentinteractiondata.IsUpdated,
                        IsDeleted = commentinteractiondata.IsDeleted,
                        SecurityKeyName = commentinteractiondata.SecurityKeyName,
                        SecurityKey = commentinteractiondata.SecurityKey,
            
                        CreatedUser = commentinteractiondata.CreatedUser,
                        UpdatedUser = commentinteractiondata.UpdatedUser,
                        CreatedAt = commentinteractiondata.CreatedAt,
                        UpdatedAt = commentinteractiondata.UpdatedAt
             
            
                    }).OrderBy(r => r.SecurityKeyName).ToList();
            }
            catch (Exception ex)
            {
                // The location string names this method so the logged entry can be traced back to
                // it.
                ErrorLogHandling objErrorlog = new ErrorLogHandling();
                objErrorlog.SaveError("", "System", "CommentInteractionRepository/GetAllCommentInteractions", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Workflow");
                // Rethrowing means callers still receive the exception, and objResult is never
                // returned after a failure.
                throw ex;
            }
            // On success this is never null: ToList always yields a list, which is empty when no
            // rows pass the filter.
            return objResult;
        }

        public IList<CommentInteractionModel> GetAllActiveCommentInteractions()
        {
            List<CommentInteractionModel> objResult = null;

            try
            {
                // Where, Select and OrderBy are composed before ToList, so Entity Framework runs
                // them as one query. Only rows with IsActive exactly true are fetched, and false
                // or null are excluded. IsDeleted is not checked here, but rows soft-deleted by
                // UpdateIsDeletedCommentInteraction also get IsActive false, so they drop out.
                objResult = dataContext.CommentInteractions.Where(commentinteractiondata => commentinteractiondata.IsActive == true)
                    .Select(commentinteractiondata => new CommentInteractionModel
                    {
                        CommentInteractionID = commentinteractiondata.CommentInteractionID,
                        CommentName = commentinteractiondata.CommentName,
                        CommentDescription = commentinteractiondata.CommentDescription,
                        IsActive = commentinteractiondata.IsActive,
                        IsUpdated = commentinteractiondata.IsUpdated,
                        IsDeleted = commentinteractiondata.IsDeleted,
                        SecurityKey = commentinteractiondata.SecurityKey,
                        CreatedUser = commentinteractiondata.CreatedUser,
                        UpdatedUser = commentinteractiondata.UpdatedUser,
                        CreatedAt = commentinteractiondata.CreatedAt,
                        UpdatedAt = commentinteractiondata.UpdatedAt

                    }
                         ).OrderBy(c => c.CommentName).ToList();
            }

            catch (Exception ex)
            {
                ErrorLogHandling objErrorlog = new ErrorLogHandling();
                objErrorlog.SaveError("", "System", "CommentInteractionRepository/GetAllActiveCommentInteractions", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Workflow");
                // Same log-and-rethrow pattern as the other readers.
                throw ex;
            }
            return objResult;

        }

        public CommentInteractionModel GetCommentInteractionByCommentIneractionID(int CommentInteractionID)
        {
            CommentInteractionModel objResult = null;
            try
            {
                // FirstOrDefault yields null when no row has the ID, so callers must check for
                // null. There is no IsDeleted filter, so soft-deleted records are still found.
                objResult = dataContext.CommentInteractions.Where(commentinteractiondata => commentinteractiondata.CommentInteractionID == CommentInteractionID)
                    .Select(commentinteractiondata => new CommentInteractionModel
                    {
                        CommentInteractionID = commentinteractiondata.CommentInteractionID,
                        CommentName = commentinteractiondata.CommentName,
                        CommentDescription = commentinteractiondata.CommentDescription,
                        IsActive = commentinteractiondata.IsActive,
                        IsUpdated = commentinteractiondata.IsUpdated,
                        IsDeleted = commentinteractiondata.IsDeleted,
                        SecurityKey = commentinteractiondata.SecurityKey,
                        CreatedUser = commentinteractiondata.CreatedUser,
                        UpdatedUser = commentinteractiondata.UpdatedUser,
                        CreatedAt = commentinteractiondata.CreatedAt,
                        UpdatedAt = commentinteractiondata.UpdatedAt
                    }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorlog = new ErrorLogHandling();
                objErrorlog.SaveError("", "System", "CommentInteractionRepository/GetCommentInteractionByCommentIneractionID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get WorkFlow by ID");
                throw ex;
            }
            return objResult;
        }

        /// <summary>
        /// Builds a fresh entity from the model and returns the CommentInteractionID read from the
        /// entity after AddNew, so the result is whatever value the entity holds once that call
        /// finishes.
        /// </summary>
        public int AddNewCommentInteraction(CommentInteractionModel commentInteractionModel)
        {
            try
            {
                CommentInteraction objentity = new CommentInteraction();
                // The model's ID is copied onto the entity as given.
                objentity.CommentInteractionID = commentInteractionModel.CommentInteractionID;
                objentity.CommentName = commentInteractionModel.CommentName;
                objentity.CommentDescription = commentInteractionModel.CommentDescription;
                objentity.IsActive = commentInteractionModel.IsActive;
                objentity.IsDeleted = commentInteractionModel.IsDeleted;
                objentity.IsUpdated = commentInteractionModel.IsUpdated;
                objentity.SecurityKey = commentInteractionModel.SecurityKey;
                // The model's timestamps are ignored. Both values use local server time, and
                // because DateTime.Now is read twice, CreatedAt and UpdatedAt can differ by a few
                // ticks.
                objentity.CreatedAt = DateTime.Now;
                objentity.CreatedUser = commentInteractionModel.CreatedUser;
                objentity.UpdatedAt = DateTime.Now;
                objentity.UpdatedUser = commentInteractionModel.UpdatedUser;
                AddNew(objentity);
                return objentity.CommentInteractionID;

            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                // Builds the log text from the validation result. For each failing entry it writes
                // a header naming the entity type and its EntityState, then one line per property
                // error joined with Environment.NewLine. For example, an entry with two errors
                // gives the header plus two "- Property:" lines.
                string LogTex = string.Empty;
                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    LogTex = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        LogTex = LogTex + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objErrorlog = new ErrorLogHandling();
                objErrorlog.SaveError("", "System", "CommentInteractionRepository/AddNewCommentInteraction", ex.StackTrace.ToString(), ex.Message.ToString(), LogTex);
                throw ex;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation errors are rethrown here without being logged.
                throw ex;
            }
        }

        public bool UpdateCommentInteraction(CommentInteractionModel commentInteractionModel)
        {
            // The lookup runs before the try. If no row matches, objentity is null, and the first
            // assignment below throws a NullReferenceException. The general catch rethrows it
            // without logging.
            var objentity = dataContext.CommentInteractions.FirstOrDefault(CommentInteractionobj => CommentInteractionobj.CommentInteractionID == commentInteractionModel.CommentInteractionID);

            try
            {
                objentity.CommentDescription = commentInteractionModel.CommentDescription;
                objentity.IsActive = commentInteractionModel.IsActive;
                objentity.CommentName = commentInteractionModel.CommentName;
                objentity.IsDeleted = commentInteractionModel.IsDeleted;
                objentity.IsUpdated = commentInteractionModel.IsUpdated;
                objentity.SecurityKey = commentInteractionModel.SecurityKey;
                // CreatedUser is overwritten with the model's value while CreatedAt keeps its
                // stored value, so callers must send the original creator back.
                objentity.CreatedUser = commentInteractionModel.CreatedUser;
                objentity.UpdatedAt = DateTime.Now;
                objentity.UpdatedUser = commentInteractionModel.UpdatedUser;
                Update(objentity);
                // True means only that Update returned without throwing.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                string LogTex = string.Empty;
                foreach (var validationErrors in ex.EntityValidationErrors)
                {
                    LogTex = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        LogTex = LogTex + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objErrorlog = new ErrorLogHandling();
                objErrorlog.SaveError("", "System", "CommentInteractionRepository/UpdateCommentInteraction", ex.StackTrace.ToString(), ex.Message.ToString(), LogTex);
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Hard delete: the row itself is removed through the inherited helpers, unlike
        /// UpdateIsDeletedCommentInteraction, which keeps it.
        /// </summary>
        public bool DeleteCommentInteraction(int CommentInteractionID)
        {
            CommentInteraction deleteAction;

            try
            {
                deleteAction = GetBy(CI => CI.CommentInteractionID == CommentInteractionID);


                // A missing ID is not an error here: the method returns false without logging or
                // throwing.
                if (deleteAction != null)
                {
                    Delete(deleteAction);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorlog = new ErrorLogHandling();
                objErrorlog.SaveError("", "System", "CommentInteractionRepository/DeleteCommentInteraction", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Comment Interaction");

                throw ex;
            }

        }
        /// <summary>
        /// Duplicate-name check. It returns true when some record other than CIID already has
        /// exactly this CommentName. Passing the record's own ID when editing keeps it from
        /// matching itself. Soft-deleted records have no IsDeleted filter, so they still count as
        /// taken names.
        /// </summary>
        public bool ICommentInteractionExist(int CIID, string CommentInteractionName)
        {
            try {
                return GetifAny(wf => wf.CommentName == CommentInteractionName && wf.CommentInteractionID != CIID);
            }

            catch (Exception ex)
            {
                ErrorLogHandling objErrorlog = new ErrorLogHandling();
                objErrorlog.SaveError("", "System", "CommentInteractionRepository/ICommentInteractionExist", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is CommentInteraction Exists Or Not");
                throw ex;
            }
        }
        /// <summary>
        /// Soft delete: setting IsDeleted true and IsActive false together removes the row from
        /// both GetAllCommentInteractions and GetAllActiveCommentInteractions. The lookup by ID
        /// still returns it.
        /// </summary>
        public bool UpdateIsDeletedCommentInteraction(int commentInteractionID)
        {
            CommentInteraction objcommentinteraction;

            try
            {

                // A tracked entity is loaded, so only the two flags change. UpdatedAt and
                // UpdatedUser keep their stored values.
                objcommentinteraction = dataContext.CommentInteractions.FirstOrDefault(l => l.CommentInteractionID == commentInteractionID);
                if (objcommentinteraction != null)
                {
                    objcommentinteraction.IsDeleted = true;
                    objcommentinteraction.IsActive = false;
                    Update(objcommentinteraction);
                    return true;
                }
                // An unknown ID returns false rather than throwing, matching
                // DeleteCommentInteraction.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorlog = new ErrorLogHandling();

                objErrorlog.SaveError("", "System", "CommentInteractionRepository/UpdateIsDeletedCommentInteraction", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted Comment");
                // Logged under this method's location and rethrown to the caller.
                throw ex;
            }
        }
    }
}
