/*
 * Reads and updates workflow task records, mapping each entity field by field to a
 * WorkflowTaskRecordModel. Records can be read through a stored procedure for a time window, or by
 * filtering for an Open status. Both reads return lists ordered by KeyValue. The update moves a
 * record's status forward by one step, copies fields from the model and saves through the base
 * repository's Update. The two read methods log failures and return an empty list. The update
 * method rethrows every failure, logging only validation errors first.
 */
namespace CalvoVio.Model.Repository
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CalvoVio.DAL;
    using CalvoVio.DAL.Entity;
    using CalvoVio.ErrorHanddling;
    using CalvoVio.Model.DTO;
    using CalvoVio.Model.Repository.Interface;

    /// <summary>
    /// Workflow Task Records Repository
    /// </summary>
    public class WorkflowTaskRecordRepository : BaseRepository<WorkflowTaskRecord, CalvoVioDBContext>, IWorkflowTaskRecordRepository
    {
        /// <summary>
        /// This method returns all the worklow scheduled records within specified time span
        /// </summary>
        public IList<WorkflowTaskRecordModel> GetWorkflowTaskRecords(string beforeTime, string afterTime)
        {
            try
            {
                // The stored procedure receives beforeTime as @p0 and afterTime as @p1, in that
                // order, as the raw strings given. ToList forces execution inside the try so that
                // query failures are caught below.
                return dataContext.WorkflowTaskRecords.SqlQuery("GetAllWorkflowEventScheduling @p0,@p1", beforeTime, afterTime)
                             .Select(schedule => new WorkflowTaskRecordModel()
                             {
                                 CreatedAt = schedule.CreatedAt,
                                 CreatedUser = schedule.CreatedUser,
                                 WorkflowTaskRecordID = schedule.WorkflowTaskRecordID,
                                 KeyField = schedule.KeyField,
                                 KeyValue = schedule.KeyValue,
                                 PlannedExecutionDateTime = schedule.PlannedExecutionDateTime,
                                 Source = schedule.Source,
                                 ContentData = schedule.ContentData,
                                 Status = schedule.Status,
                                 UpdatedAt = schedule.UpdatedAt,
                                 UpdatedUser = schedule.UpdatedUser,
                                 WorkflowTaskID = schedule.WorkflowTaskID
                             }).OrderBy(w => w.KeyValue).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError(string.Empty, "System", "WorkflowTaskRecordRepository/GetWorkflowTaskRecords", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Work flow Task Records");
                // On any failure the caller gets an empty list. This looks the same as a window
                // with no scheduled records.
                return new List<WorkflowTaskRecordModel>();
            }
        }

        /// <summary>
        /// This method returns the workflow event scheduled with an open status
        /// </summary>
        /// <returns>Returns a collection of workflow event scheduled with an open status</returns>
        public IList<WorkflowTaskRecordModel> GetWorkflowTaskRecordsByStatus()
        {
            try
            {
                // Both sides are lowered, so a stored "OPEN", "Open" or "open" all match.
                return dataContext.WorkflowTaskRecords.Where(schedule => (schedule.Status.ToLower() == "Open".ToLower()))
                             .Select(schedule => new WorkflowTaskRecordModel()
                             {
                                 CreatedAt = schedule.CreatedAt,
                                 CreatedUser = schedule.CreatedUser,
                                 WorkflowTaskRecordID = schedule.WorkflowTaskRecordID,
                                 KeyField = schedule.KeyField,
                                 KeyValue = schedule.KeyValue,
                                 PlannedExecutionDateTime = schedule.PlannedExecutionDateTime,
                                 Source = schedule.Source,
                                 ContentData = schedule.ContentData,
                                 Status = schedule.Status,
                                 UpdatedAt = schedule.UpdatedAt,
                                 UpdatedUser = schedule.UpdatedUser,
                                 WorkflowTaskID = schedule.WorkflowTaskID
                             }).OrderBy(w => w.KeyValue).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError(string.Empty, "System", "WorkflowTaskRecordRepository/GetWorkflowTaskRecordsByStatus", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Work flow Task Records");
                return new List<WorkflowTaskRecordModel>();
            }
        }

        /// <summary>
        /// This method returns True if the record got udpated
        /// </summary>
        /// <param name="workflowTaskRecordModel">WorkFlow task record</param>
        /// <returns>Returns True if the record got udpated</returns>
        public bool UpdateWorkflowTaskRecordStatus(WorkflowTaskRecordModel workflowTaskRecordModel)
        {
            try
            {
                // If no row has this ID, newRow is null and reading its Status throws. The last
                // catch then rethrows that exception.
                var newRow = dataContext.WorkflowTaskRecords.FirstOrDefault(worklowobj => worklowobj.WorkflowTaskRecordID == workflowTaskRecordModel.WorkflowTaskRecordID);
                // The status advances one step. A stored "open" in any case becomes "InProcess".
                // Every other value, such as "InProcess" or "Complete", becomes "Complete". The
                // status held in the model is ignored.
                if (newRow.Status.ToLower() == "Open".ToLower())
                {
                    newRow.Status = "InProcess";
                }
                else
                {
                    newRow.Status = "Complete";
                }

                newRow.WorkflowTaskID = workflowTaskRecordModel.WorkflowTaskID;
                // UpdatedAt comes from the local clock at save time, not from the model.
                newRow.UpdatedAt = DateTime.Now;
                newRow.UpdatedUser = workflowTaskRecordModel.UpdatedUser;
                // CreatedAt keeps the original creation time.
                newRow.CreatedUser = workflowTaskRecordModel.CreatedUser;
                // Source, PlannedExecutionDateTime, KeyValue and KeyField are overwritten from the
                // model. ContentData is not assigned, so its stored value stays as it was.
                newRow.Source = workflowTaskRecordModel.Source;
                newRow.PlannedExecutionDateTime = workflowTaskRecordModel.PlannedExecutionDateTime;
                newRow.KeyValue = workflowTaskRecordModel.KeyValue;
                newRow.KeyField = workflowTaskRecordModel.KeyField;
                // Update comes from the base repository and persists the row. True is returned
                // only when it completes without throwing.
                Update(newRow);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Builds a readable message from the validation result. Each entity gets a header
                // naming its type and state, and each failing property adds one line with its name
                // and error.
                string errors = string.Empty;
                foreach (var validationResult in dbEx.EntityValidationErrors)
                {
                    errors = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);
                    foreach (var error in validationResult.ValidationErrors)
                    {
                        errors += Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                error.PropertyName, error.ErrorMessage);
                    }
                }

                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // The assembled validation text is passed as the last argument, so the log holds
                // the property-level details and not only the exception message.
                objErrorLogHandling.SaveError(string.Empty, "System", "WorkFlowsRepository/UpdateWorkflow", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errors);
                // After logging, the validation exception goes on to the caller, so the method
                // never returns false.
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Any other exception, including the null-row case, is rethrown without being
                // logged here.
                throw ex;
            }
        }
    }
}
