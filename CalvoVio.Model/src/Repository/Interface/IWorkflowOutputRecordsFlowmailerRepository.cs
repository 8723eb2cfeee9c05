/*
 * Declares the contract for Flowmailer workflow output records: full list, a list by proceed
 * state, add, update, delete, a proceed update and a bad request lookup.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWorkflowOutputRecordsFlowmailerRepository
    {
        IList<WorkflowOutputRecordsFlowmailerModel> GetAllWorkflowOutputRecordsFlowmailers();
        /// <summary>
        /// Returns a concrete List rather than IList, unlike
        /// GetAllWorkflowOutputRecordsFlowmailers.
        /// </summary>
        List<WorkflowOutputRecordsFlowmailerModel> GetAllWorkflowOutputRecordsFlowmailerByIsProceed();
        bool AddNewWorkflowOutputRecordsFlowmailer(WorkflowOutputRecordsFlowmailerModel workflowOutputRecordsFlowmailerModel);
        bool UpdateWorkflowOutputRecordsFlowmailer(WorkflowOutputRecordsFlowmailerModel workflowOutputRecordsFlowmailerModel);
        bool DeleteWorkflowOutputRecordsFlowmailer(int workflowOutputRecordsFlowmailerID);
        /// <summary>
        /// Takes only the record id, unlike the full-model update.
        /// </summary>
        bool UpdateWorkflowOutputRecordsFlowmailerIsProceed(int wiorkflowOutputRecordsFlowmailerID);

        /// <summary>
        /// Returns a bool despite the Get prefix, and takes the same int id as the proceed update.
        /// </summary>
        bool GetWorkflowOutputRecordsFlowmailerByInteractionIDForBadRequest(int wiorkflowOutputRecordsFlowmailerID);
    }
}
