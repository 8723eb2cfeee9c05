/*
 * Wraps stored procedures for WorkflowOutputRecordsCalvoVio records, using the dataContext, GetBy
 * and Delete inherited from BaseRepository. Two reads run different procedures but share one
 * projection and an in-memory sort by record ID. Insert and update both call
 * dbo.AddWorkflowOutputRecordsCalvoVio, told apart by a mode string and the ID in the first two
 * parameters. A separate procedure receives just the ID for the IsProceed update, and delete looks
 * the entity up through GetBy. Every catch logs through ErrorLogHandling with a "Class/Method"
 * location string. Only the insert turns validation failures into false; every other failure is
 * rethrown.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public class WorkflowOutputRecordsCalvoVioRepository : BaseRepository<WorkflowOutputRecordsCalvoVio, CalvoVioDBContext>, IWorkflowOutputRecordsCalvoVioRepository
    {
        /// <summary>
        /// Returns every row the procedure yields, copied field by field into models and sorted
        /// ascending by WorkflowOutputRecordCalvoVioID. For example, IDs 5, 2, 9 come back as 2, 5,
        /// 9. No rows gives an empty list, never null.
        /// </summary>
        public IList<WorkflowOutputRecordsCalvoVioModel> GetAllWorkflowOutputRecordsCalvoVio()
        {
            try
            {

                // The procedure takes no parameters here. SqlQuery maps its result columns onto
                // entity properties by name, so a column the entity maps but the procedure omits
                // makes the query fail.
                var result = dataContext.WorkflowOutputRecordsCalvoVio.SqlQuery("dbo.GetAllWorkflowOutputRecordsCalvoVios")
                  .Select(workflowOutputRecordsCalvoVio => new WorkflowOutputRecordsCalvoVioModel
                  {
                      WorkflowOutputRecordCalvoVioID = workflowOutputRecordsCalvoVio.WorkflowOutputRecordCalvoVioID,
                      WorkflowTaskStepType = workflowOutputRecordsCalvoVio.WorkflowTaskStepType,
                      StatusID = workflowOutputRecordsCalvoVio.StatusID,
                      ReminderDate = workflowOutputRecordsCalvoVio.ReminderDate,
                      Remarks = workflowOutputRecordsCalvoVio.Remarks,
                      CancellationReasonID = workflowOutputRecordsCalvoVio.CancellationReasonID,
                      CancellationComment = workflowOutputRecordsCalvoVio.CancellationComment,
                      KeyField = workflowOutputRecordsCalvoVio.KeyField,
                      KeyValue=workflowOutputRecordsCalvoVio.KeyValue,
                      CreatedUser = workflowOutputRecordsCalvoVio.CreatedUser,
                      UpdatedUser = workflowOutputRecordsCalvoVio.UpdatedUser,
                      CreatedAt = workflowOutputRecordsCalvoVio.CreatedAt,
                      UpdatedAt = workflowOutputRecordsCalvoVio.UpdatedAt
                  }).OrderBy(w => w.WorkflowOutputRecordCalvoVioID).ToList();
                return result;
            }
            catch (Exception ex)
            {
                // The fixed detail text tells this read apart from the filtered one in the error
                // log. The exception is then rethrown, so callers still see the failure.
                ErrorLogHandling Obj = new ErrorLogHandling();
                Obj.SaveError("", "System", "WorkflowOutputRecordsCalvoVioRepository/GetAllWorkflowOutputRecordsCalvoVio", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllWorkflowOutputRecordsCalvoVio");
                throw ex;
            }
        }

        /// <summary>
        /// Returns List rather than IList. Apart from that and the procedure name, it behaves like
        /// GetAllWorkflowOutputRecordsCalvoVio, including the in-memory sort and the empty-list
        /// result when no rows qualify.
        /// </summary>
        public List<WorkflowOutputRecordsCalvoVioModel> GetAllWorkflowOutputRecordsCalvoVioByIsProceed()
        {
            try
            {
                // Uses the same projection and ordering as GetAllWorkflowOutputRecordsCalvoVio.
                // Which rows qualify is decided inside the procedure. When a column is added, both
                // projections have to change together.
                var result = dataContext.WorkflowOutputRecordsCalvoVio.SqlQuery("dbo.GetAllWorkflowOutputRecordsCalvoVioByIsProceed")
                 .Select(workflowOutputRecordsCalvoVio => new WorkflowOutputRecordsCalvoVioModel
                 {
                     WorkflowOutputRecordCalvoVioID = workflowOutputRecordsCalvoVio.WorkflowOutputRecordCalvoVioID,
                     WorkflowTaskStepType = workflowOutputRecordsCalvoVio.WorkflowTaskStepType,
                     StatusID = workflowOutputRecordsCalvoVio.StatusID,
                     ReminderDate = workflowOutputRecordsCalvoVio.ReminderDate,
                     Remarks = workflowOutputRecordsCalvoVio.Remarks,
                     CancellationReasonID = workflowOutputRecordsCalvoVio.CancellationReasonID,
                     CancellationComment = workflowOutputRecordsCalvoVio.CancellationComment,
                     KeyField = workflowOutputRecordsCalvoVio.KeyField,
                     KeyValue = workflowOutputRecordsCalvoVio.KeyValue,
                     CreatedUser = workflowOutputRecordsCalvoVio.CreatedUser,
                     UpdatedUser = workflowOutputRecordsCalvoVio.UpdatedUser,
                     CreatedAt = workflowOutputRecordsCalvoVio.CreatedAt,
                     UpdatedAt = workflowOutputRecordsCalvoVio.UpdatedAt
                 }).OrderBy(w => w.WorkflowOutputRecordCalvoVioID).ToList();
                return result;
            }
            catch (Exception ex)
            {
                ErrorLogHandling Obj = new ErrorLogHandling();
                Obj.SaveError("", "System", "WorkflowOutputRecordsCalvoVioRepository/GetAllWorkflowOutputRecordsCalvoVioByIsProceed", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllWorkflowOutputRecordsCalvoVioByIsProceed");
                throw ex;
            }
        }

        /// <summary>
        /// True means the procedure and SaveChanges finished without throwing. The new record's ID
        /// is not reported back, so a caller that needs it must read it through one of the queries.
        /// </summary>
        public bool AddNewWorkflowOutputRecordsCalvoVio(WorkflowOutputRecordsCalvoVioModel workflowOutputRecordsCalvoVioModel)
        {
            try
            {
                // "insert" goes to @p0 and 0 goes to @p1. The other ten values bind by position,
                // so their order must match the procedure and stay identical to the call in
                // UpdateWorkflowOutputRecordsCalvoVio.
                dataContext.Database.ExecuteSqlCommand("dbo.AddWorkflowOutputRecordsCalvoVio @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7,@p8,@p9,@p10,@p11", "insert", 0, workflowOutputRecordsCalvoVioModel.WorkflowTaskStepType, workflowOutputRecordsCalvoVioModel.KeyField, workflowOutputRecordsCalvoVioModel.KeyValue, workflowOutputRecordsCalvoVioModel.StatusID, workflowOutputRecordsCalvoVioModel.ReminderDate, workflowOutputRecordsCalvoVioModel.Remarks, workflowOutputRecordsCalvoVioModel.CancellationReasonID, workflowOutputRecordsCalvoVioModel.CancellationComment, workflowOutputRecordsCalvoVioModel.CreatedUser, workflowOutputRecordsCalvoVioModel.UpdatedUser);
                // The procedure has already written the row. SaveChanges only flushes other
                // pending changes tracked by dataContext, and its validation of those changes is
                // what can raise the DbEntityValidationException caught below.
                dataContext.SaveChanges();
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Validation failures return false here, while UpdateWorkflowOutputRecordsCalvoVio
                // rethrows them. Insert callers must therefore check the result as well as catch
                // exceptions.
                var x = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    x = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        x += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                // A failing entity produces a header plus one line per property. For example:
                // Entity of type "WorkflowOutputRecordsCalvoVio" in state "Modified" has the
                // following validation errors: followed by - Property: "Remarks", Error: "...".
                ErrorLogHandling Obj = new ErrorLogHandling();
                Obj.SaveError("", "System", "WorkflowOutputRecordsCalvoVioRepository/AddNewWorkflowOutputRecordsCalvoVio", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), x);
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling Obj = new ErrorLogHandling();
                // Non-validation failures are logged with an empty detail string and rethrown.
                Obj.SaveError("", "System", "WorkflowOutputRecordsCalvoVioRepository/AddNewWorkflowOutputRecordsCalvoVio", ex.StackTrace.ToString(), ex.Message.ToString(), "");
                throw ex;
            }
        }

        /// <summary>
        /// For a model whose WorkflowOutputRecordCalvoVioID is 42, the call sends "update" and 42,
        /// then the same ten fields as the insert. The row count from ExecuteSqlCommand is not
        /// checked, so true means the call completed, not that record 42 existed.
        /// </summary>
        public bool UpdateWorkflowOutputRecordsCalvoVio(WorkflowOutputRecordsCalvoVioModel workflowOutputRecordsCalvoVioModel)
        {
            try
            {
                // The argument list is identical to the insert call except for "update" in @p0
                // and the model's record ID in @p1.
                dataContext.Database.ExecuteSqlCommand("dbo.AddWorkflowOutputRecordsCalvoVio @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7,@p8,@p9,@p10,@p11", "update", workflowOutputRecordsCalvoVioModel.WorkflowOutputRecordCalvoVioID, workflowOutputRecordsCalvoVioModel.WorkflowTaskStepType, workflowOutputRecordsCalvoVioModel.KeyField, workflowOutputRecordsCalvoVioModel.KeyValue, workflowOutputRecordsCalvoVioModel.StatusID, workflowOutputRecordsCalvoVioModel.ReminderDate, workflowOutputRecordsCalvoVioModel.Remarks, workflowOutputRecordsCalvoVioModel.CancellationReasonID, workflowOutputRecordsCalvoVioModel.CancellationComment, workflowOutputRecordsCalvoVioModel.CreatedUser, workflowOutputRecordsCalvoVioModel.UpdatedUser);
                dataContext.SaveChanges();
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var x = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    x = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        x += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling Obj = new ErrorLogHandling();
                Obj.SaveError("", "System", "WorkflowOutputRecordsCalvoVioRepository/UpdateWorkflowOutputRecordsCalvoVio", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), x);
                // Validation failures are rethrown after logging, and the general catch rethrows
                // too. The method therefore either returns true or throws; it never returns false.
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling Obj = new ErrorLogHandling();
                Obj.SaveError("", "System", "WorkflowOutputRecordsCalvoVioRepository/UpdateWorkflowOutputRecordsCalvoVio", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateWorkflowOutputRecordsCalvoVio");
                throw ex;
            }
        }       

        /// <summary>
        /// Deletes by ID through the base class rather than a procedure. For example, ID 7 with no
        /// matching entity returns false without calling Delete, while a match calls Delete and
        /// returns true.
        /// </summary>
        public bool DeleteWorkflowOutputRecordsCalvoVio(int workflowOutputRecordCalvoVioId)
        {
            try
            {
                // GetBy receives a predicate on WorkflowOutputRecordCalvoVioID, and its result is
                // only checked against null before use.
                var workflowOutputRecordsCalvoVio = GetBy(wf => wf.WorkflowOutputRecordCalvoVioID == workflowOutputRecordCalvoVioId);
                if (workflowOutputRecordsCalvoVio != null)
                {
                    Delete(workflowOutputRecordsCalvoVio);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling Obj = new ErrorLogHandling();
                // Lookup and delete failures alike are logged under this method's location and
                // rethrown.
                Obj.SaveError("", "System", "WorkflowOutputRecordsCalvoVioRepository/DeleteWorkflowOutputRecordsCalvoVio", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteWorkflowOutputRecordsCalvoVio");
                throw ex;
            }
        }

        /// <summary>
        /// Sends only the record ID to dbo.UpdateWorkflowOutputRecordsCalvoVio. This is a different
        /// procedure from the one the method UpdateWorkflowOutputRecordsCalvoVio calls, and no
        /// other field is passed.
        /// </summary>
        public bool UpdateWorkflowOutputRecordsCalvoVioIsProceed(int workflowOutputRecordCalvoVioId)
        {
            try
            {
                // The ID binds to @p0, and the returned row count is ignored, so an ID that
                // matches no row still returns true.
                dataContext.Database.ExecuteSqlCommand("dbo.UpdateWorkflowOutputRecordsCalvoVio @p0", workflowOutputRecordCalvoVioId);
                // The procedure's effect does not depend on this call; SaveChanges only flushes
                // other pending tracked changes and may raise the validation exception handled
                // below.
                dataContext.SaveChanges();
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var x = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    x = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        x += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling Obj = new ErrorLogHandling();
                Obj.SaveError("", "System", "WorkflowOutputRecordsCalvoVioRepository/UpdateWorkflowOutputRecordsCalvoVioIsProceed", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), x);
                // As with the model update, validation failures are rethrown after logging, so
                // callers get true or an exception.
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling Obj = new ErrorLogHandling();
                Obj.SaveError("", "System", "WorkflowOutputRecordsCalvoVioRepository/UpdateWorkflowOutputRecordsCalvoVioIsProceed", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateWorkflowOutputRecordsCalvoVioIsProceed");
                throw ex;
            }
        }

    }
}
