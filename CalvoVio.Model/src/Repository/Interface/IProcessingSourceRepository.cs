/*
 * Declares lookup, listing, add, update, delete and an existence check for processing sources.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IProcessingSourceRepository
    {
        ProcessingSourceModel GetAllProcessingSourceByProcessingSourceId(int processingSourceId);
        IList<ProcessingSourceModel> GetAllProcessingSource();
        int AddNewProcessingSource(ProcessingSourceModel processingSourceModel);
        bool UpdateProcessingSource(ProcessingSourceModel processingSourceModel);
        bool DeleteProcessingSourcee(int processingSourceId);
        /// <summary>
        /// Takes only an integer id and returns a bool.
        /// </summary>
        bool ProcessingSourceExists(int id);
    }
}
