/*
 * Declares read-only access to workflow task step types: the full list, or one by its int id.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWorkflowTaskStepTypesRepository
    {
        IList<WorkflowTaskStepTypesModel> GetAllWorkflowTaskStepTypes();
        WorkflowTaskStepTypesModel GetAllWorkflowTaskStepTypeByWorkflowTaskStepTypeID(int workflowtasksteptypeID);
    }
}
