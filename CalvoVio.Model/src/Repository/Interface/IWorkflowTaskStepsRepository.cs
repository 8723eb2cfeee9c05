/*
 * Declares the contract for workflow task steps: two parameterless lists, lookup, add, update,
 * delete, a label check and a raw query read.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;
using System.Data;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWorkflowTaskStepsRepository
    {
        IList<WorkflowTaskStepModel> GetAllWorkFlowStepsByWorkFlowType();
        WorkflowTaskStepModel GetWorkFlowTaskStepsByWorkFlowTaskStepsID(int workFlowTaskStepsID);
        int AddWorkFlowTaskSteps(WorkflowTaskStepModel workFlowTaskStepsModel);
        bool UpdateWorkFlowTaskSteps(WorkflowTaskStepModel workFlowTaskStepsModel);
        bool DeleteWorkFlowTaskSteps(int workFlowTaskStepsID);
        IList<WorkflowTaskStepModel> GetAllWorkflowTaskSteps();

        bool IsWorkFlowTaskStepExists(int workFlowTaskStepID, string label);
        /// <summary>
        /// Takes the query text and its parameter list as plain strings and returns an untyped
        /// DataTable, which is why System.Data is imported here.
        /// </summary>
        DataTable GetQueryData(string QueryData, string parameterlist);
    }
}
