/*
 * Declares the contract for web form fields: list by form, lookup, add, update, delete, an
 * attachment check keyed by field, form and type, and a list of fields outside a given section.
 */
using CalvoVio.Model.DTO;
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWebFormFieldRepository
    {
        IList<WebFormFieldModel> GetAllWebFormFieldByFormID(int formID);
        WebFormFieldModel GetWebFormFieldByFormFieldID(int webFormFieldID);
        int AddNewWebFormFields(WebFormFieldModel webFormFieldModel);
        bool UpdateWebFormFields(WebFormFieldModel webFormFieldModel);
        bool DeleteWebFormFields(int webFormFieldID);
        bool IsWebFormFieldAttachmmentExists(int webFormFieldID, int webformID, int Type);
        IList<WebFormFieldModel> GetWebFormFieldNotAssignWebFormSection(int webFormId, int webFormSectionId);
    }
}
