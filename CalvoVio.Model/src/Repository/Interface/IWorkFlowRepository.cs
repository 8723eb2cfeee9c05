/*
 * Declares the contract for workflows: full and active lists, lookup, add, update, delete, and a
 * name check that also takes an id.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWorkFlowRepository
    {
        IList<WorkflowsModel> GetAllWorkflows();
        WorkflowsModel GetWorkflowByWorkflowID(int workflowID);
        int AddNewWorkflow(WorkflowsModel workflowModel);
        bool UpdateWorkflow(WorkflowsModel workflowModel);
        bool DeleteWorkflow(int workflowID);
        bool IsWorkflowsExist(int wId, string workflowName);
        IList<WorkflowsModel> GetAllActiveWorkflows();
    }
}
