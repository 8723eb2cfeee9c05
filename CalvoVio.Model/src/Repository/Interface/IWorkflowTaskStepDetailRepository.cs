/*
 * Declares a bulk update of workflow task step details from a List with a single bool result, and
 * a read of assigned steps by an int id.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWorkflowTaskStepDetailRepository
    {
        bool UpdateWorkflowTaskStepDetailData(List<WorkflowTaskStepDetailModel> workflowTaskSteps);
        IList<WorkflowTaskStepDetailModel> GetAllAssignStepsByWorkflowID(int workflowTaskId);
    }
}
