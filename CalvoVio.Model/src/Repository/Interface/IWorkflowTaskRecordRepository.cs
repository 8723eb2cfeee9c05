/*
 * Declares workflow task record access: a read between two times, a status update from the model,
 * and a read by status.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWorkflowTaskRecordRepository
    {
        /// <summary>
        /// Both time bounds are passed as strings, not DateTime, so callers must format them as
        /// text.
        /// </summary>
        IList<WorkflowTaskRecordModel> GetWorkflowTaskRecords(string beforeTime,string afterTime);

        bool UpdateWorkflowTaskRecordStatus(WorkflowTaskRecordModel WorkflowTaskRecord);
        IList<WorkflowTaskRecordModel> GetWorkflowTaskRecordsByStatus();
    }
}
