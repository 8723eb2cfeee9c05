/*
 * Declares one parameterless read: the full list of workflow task step type destinations.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWorkflowTaskStepTypeDestinationRepository
    {
        IList<WorkflowTaskStepTypeDestinationModel> GetAllWorkflowTaskStepTypeDestination();
    }
}
