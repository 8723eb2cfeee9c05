/*
 * Declares reading all workflow output records of this kind and adding one through
 * ADDWorkflowOutputRecordERP, which returns a bool.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWorkflowOutputRecordsNavisionRepository
    {
        IList<WorkflowOutputRecordsNavisionModel> GetAllWorkflowOutputRecordsNavisions();
        bool ADDWorkflowOutputRecordERP(WorkflowOutputRecordsNavisionModel workflowOutputRecordsNavisionModel);
    }
}
