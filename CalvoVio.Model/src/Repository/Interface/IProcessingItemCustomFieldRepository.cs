/*
 * Declares list, lookup, add, update and delete for processing item custom fields. It also has a
 * label check and a listing of custom field types.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IProcessingItemCustomFieldRepository
    {
        IList<ProcessingItemCustomFieldModel> GetAllProcessingItemCustomField();
        ProcessingItemCustomFieldModel GetProcessingItemCustomFieldByProcessingItemCustomFieldId(int customfieldId);
        int AddNewProcessingItemCustomField(ProcessingItemCustomFieldModel processingitemcustomfieldmodel);
        bool UpdateProcessingItemCustomField(ProcessingItemCustomFieldModel processingitemcustomfieldmodel);
        bool DeleteProcessingItemCustomField(int customfieldId);
        /// <summary>
        /// Checks a label name together with a custom field ID, returning a bool.
        /// </summary>
        bool IsProcessingItemCustomFieldLabelExists(int customfieldId, string labelName);
        /// <summary>
        /// Returns CustomFieldTypeModel items, the only method here not built on
        /// ProcessingItemCustomFieldModel.
        /// </summary>
        IList<CustomFieldTypeModel> GetAllCustomFieldType();
    }
}
