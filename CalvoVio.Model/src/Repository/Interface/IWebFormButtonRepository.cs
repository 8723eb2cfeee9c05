/*
 * Declares the contract for web form buttons: list by form id, lookup, add, update, delete, a
 * second id-only delete and a label check.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWebFormButtonRepository
    {
        IList<WebformButtonModel> GetAllWebFormButtonByFormID(int formId);
        WebformButtonModel GetWebFormButtonByButtonID(int webformbuttonId);
        int AddNewWebFormButtons(WebformButtonModel webformbuttonModel);
        bool UpdateWebFormButtons(WebformButtonModel webformbuttonModel);
        bool DeleteWebFormButtons(int webformbuttonId);
        bool UpdateIsDeletedWebFormButtons(int webformbuttonId);
        /// <summary>
        /// Takes only a button id and a label, with no form id.
        /// </summary>
        bool IsWebFormButtonLabelExists(int webformbuttonId, string label);
    }
}
