/*
 * Declares the contract for storing and reading workflow trigger records as WorkflowTriggerModel
 * objects: listing, lookup by int id, adding, updating, an existence check and two separate
 * removal calls that each take only an id.
 */
using System;
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWorkflowTriggerRepository
    {
        IList<WorkflowTriggerModel> GetAllWorkflowTriggers();
        IList<WorkflowTriggerModel> GetAllActiveWorkflowTriggers();
        WorkflowTriggerModel GetWorkflowTriggerByWorkflowTriggerID(int workflowTriggerId);
        /// <summary>
        /// Unlike the other write calls, this one returns an int rather than a Boolean.
        /// </summary>
        int AddNewWorkflowTrigger(WorkflowTriggerModel workflowTriggerModel);
        Boolean UpdateWorkflowTrigger(WorkflowTriggerModel workflowTriggerModel);
        Boolean DeleteWorkflowTrigger(int workflowTriggerId);
        Boolean IsWorkflowTriggerExists(int workflowTriggerId, string workflowTriggerName);
        Boolean UpdateIsDeletedWorkflowTrigger(int workflowTriggerId);
    }
}
