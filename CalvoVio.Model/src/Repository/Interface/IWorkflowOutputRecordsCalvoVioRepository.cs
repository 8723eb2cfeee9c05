/*
 * Declares the contract for this kind of workflow output record: full list, a list by proceed
 * state, add, update, delete and a proceed update.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWorkflowOutputRecordsCalvoVioRepository
    {
        IList<WorkflowOutputRecordsCalvoVioModel> GetAllWorkflowOutputRecordsCalvoVio();
        /// <summary>
        /// Returns a concrete List rather than IList, unlike the other list read.
        /// </summary>
        List<WorkflowOutputRecordsCalvoVioModel> GetAllWorkflowOutputRecordsCalvoVioByIsProceed();
        bool AddNewWorkflowOutputRecordsCalvoVio(WorkflowOutputRecordsCalvoVioModel workflowOutputRecordsCalvoVioModel);
        bool UpdateWorkflowOutputRecordsCalvoVio(WorkflowOutputRecordsCalvoVioModel workflowOutputRecordsCalvoVioModel);
        bool DeleteWorkflowOutputRecordsCalvoVio(int workflowOutputRecordCalvoVioId);
        /// <summary>
        /// Takes only the record id, unlike UpdateWorkflowOutputRecordsCalvoVio, which takes the
        /// whole model.
        /// </summary>
        bool UpdateWorkflowOutputRecordsCalvoVioIsProceed(int workflowOutputRecordCalvoVioId);
    }
}
