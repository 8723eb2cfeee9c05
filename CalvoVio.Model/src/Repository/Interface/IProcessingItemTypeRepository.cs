/*
 * Declares processing item types with lookup, listing, add, update, delete and an existence check.
 * Custom fields are read and their values written for a given processing item.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IProcessingItemTypeRepository
    {
        ProcessingItemTypeModel GetAllProcessingItemTypeByProcessingItemTypeId(int processingItemTypeId);
        IList<ProcessingItemTypeModel> GetAllProcessingItemType();
        int AddNewProcessingItemType(ProcessingItemTypeModel objProcessingItemType);
        bool UpdateProcessingItemType(ProcessingItemTypeModel objProcessingItemType);
        bool DeleteProcessingItemType(int processingItemTypeId);
        bool ProcessingItemTypeExists(int id);
        /// <summary>
        /// Needs both a type ID and a processing item ID, so the returned fields are tied to one
        /// item of that type.
        /// </summary>
        IList<ProcessingItemCustomFieldModel> GetAllProcessingItemCustomFieldByProcessingItemTypeId(int processingItemTypeId, int processingItemId);
        /// <summary>
        /// Takes a concrete List of field models and the processing item ID they belong to.
        /// </summary>
        bool UpdateProcessingItemCustomFieldValue(List<ProcessingItemCustomFieldModel> objProcessingItemCustomField, int processingItemID);

    }
}
