/*
 * Declares the contract for workflow tasks: lookup, add, update, delete, a name check, three
 * parameterless task lists and an event type list.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWorkFlowTaskRepository
    {
        WorkFlowTaskModel GetWorkFlowTaskByWorkFlowTaskID(int workFlowTaskID);
        IList<WorkFlowTaskModel> GetAllWorkFlowTasks();
        int AddWorkFlowTask(WorkFlowTaskModel workFlowTaskModel);
        bool UpdateWorkFlowTask(WorkFlowTaskModel workFlowTaskModel);
        bool DeleteWorkFlowTask(int workFlowTaskID);
        bool IsWorkFlowTaskExists(int workFlowTaskID, string name);
        IList<WorkFlowTaskModel> GetAllActiveWorkFlowTaskList();
        /// <summary>
        /// Returns event types, not tasks.
        /// </summary>
        IList<EventTypeModel> getAllEventType();
        /// <summary>
        /// A third parameterless task list beside GetAllWorkFlowTasks and
        /// GetAllActiveWorkFlowTaskList.
        /// </summary>
        IList<WorkFlowTaskModel> GetWorkFlowTasks();
    }
}
