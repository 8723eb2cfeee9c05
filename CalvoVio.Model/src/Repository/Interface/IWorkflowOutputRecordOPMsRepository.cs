/*
 * Declares reading all OPM workflow output records and adding one, which returns a bool.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWorkflowOutputRecordOPMsRepository
    {
        IList<WorkflowOutputRecordOPMModel> GetAllWorkflowOutputRecordOPMs();
        bool ADDWorkflowOutputRecordOPM(WorkflowOutputRecordOPMModel workflowOutputRecordOPMModel);
    }
}
