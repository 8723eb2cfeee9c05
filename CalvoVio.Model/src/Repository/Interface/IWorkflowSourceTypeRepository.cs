/*
 * Declares one parameterless read: the full list of workflow source types.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWorkflowSourceTypeRepository
    {
        IList<WorkflowSourceTypeModel> getAllWorkflowSourceType();
    }
}
