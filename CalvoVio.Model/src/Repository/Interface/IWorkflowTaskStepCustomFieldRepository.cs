/*
 * Declares the contract for workflow task step custom fields: the full list, lookup by id, add,
 * update, delete, a label check, a list by step type, and the custom field types.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWorkflowTaskStepCustomFieldRepository
    {
        IList<WorkflowTaskStepCustomFieldModel> GetAllWorkflowTaskStepCustomField();
        WorkflowTaskStepCustomFieldModel GetAllWorkflowTaskStepCustomFieldByCustomFieldId(int customfieldId);
        int AddNewWorkflowTaskStepCustomField(WorkflowTaskStepCustomFieldModel workflowTaskStepCustomFieldModel);
        bool UpdateWorkflowTaskStepCustomField(WorkflowTaskStepCustomFieldModel workflowTaskStepCustomFieldModel);
        bool DeleteWorkflowTaskStepCustomField(int customfieldId);
        /// <summary>
        /// Returns custom field types, a different model from the rest here.
        /// </summary>
        IList<CustomFieldTypeModel> GetAllCustomFieldType();
        bool IsWorkflowTaskStepCustomFieldLabelExists(int customfieldId, string labelName);
        /// <summary>
        /// Returns a concrete List, filtered by an int step type id.
        /// </summary>
        List<WorkflowTaskStepCustomFieldModel> GetWorkflowTaskStepCustomFieldByWorkflowTaskStepTypeID(int workflowtasksteptypeID);
    }
}
