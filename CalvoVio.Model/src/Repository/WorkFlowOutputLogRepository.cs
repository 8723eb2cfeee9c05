/*
 * Turns a workflow output log model into a new WorkflowOutputLog entity, hands it to the base
 * class's AddNew and returns the entity's WorkflowOutputLogID. Entity validation failures are
 * flattened into readable text, logged through ErrorLogHandling and rethrown. Any other exception
 * is rethrown without being logged.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Linq.Expressions;
using System.Transactions;

namespace CalvoVio.Model.Repository
{
    public class WorkFlowOutputLogRepository : BaseRepository<WorkflowOutputLog, CalvoVioDBContext>, IWorkFlowOutputLogRepository
    {
        public int AddNewWorkFlowOutputLog(WorkFlowOutputLogModel WorkFlowOutputLogModel)
        {
            try
            {
                // CreatedAt and UpdatedAt come from two separate DateTime.Now calls, so both are
                // local time and can differ by a few ticks. The model's own timestamps are
                // ignored.
                var workFlowOutputLog = new WorkflowOutputLog
                {
                    WorkflowTaskRecordID = WorkFlowOutputLogModel.WorkflowTaskRecordID,
                    WorkflowTaskStepID = WorkFlowOutputLogModel.WorkflowTaskStepID,
                    LogSpecification = WorkFlowOutputLogModel.LogSpecification,
                    LogMessage = WorkFlowOutputLogModel.LogMessage,
                    IsSuccesful = WorkFlowOutputLogModel.IsSuccesful,
                    CreatedAt = DateTime.Now,
                    CreatedUser = WorkFlowOutputLogModel.CreatedUser,
                    UpdatedAt = DateTime.Now,
                    UpdatedUser = WorkFlowOutputLogModel.UpdatedUser,
                };
                AddNew(workFlowOutputLog);
                // The ID is read from the entity after AddNew, so it is whatever key value AddNew
                // has left on the object.
                return workFlowOutputLog.WorkflowOutputLogID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // For a failing entity the text becomes a header plus one line per property, e.g.
                // Entity of type "WorkflowOutputLog" in state "Added" has the following validation
                // errors: followed by - Property: "LogMessage", Error: "...".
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
                Obj.SaveError("", "System", "WorkFlowOutputLogRepository/AddNewWorkFlowOutputLog", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), x);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // This path writes nothing to ErrorLogHandling, so only validation failures from
                // this method reach the error log.
                throw ex;
            }
        }
    }
}
