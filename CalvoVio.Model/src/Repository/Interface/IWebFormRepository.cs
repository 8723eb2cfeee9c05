/*
 * Declares the contract for web forms: full and active lists, active forms by form type, forms by
 * lead source, lookup by id, add, update, delete and a detail existence check by form id.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWebFormRepository
    {
        IList<WebFormModel> GetAllWebForm();
        WebFormModel GetWebFormdByWebFormID(int webFormID);
        int AddNewWebForms(WebFormModel webFormModel);
        bool UpdateWebForms(WebFormModel webFormModel);
        bool DeleteWebForm(int webFormID);
        bool IsWebformDetailExist(int webFormID);

        IList<WebFormModel> GetAllActiveWebForm();

        IList<WebFormModel> GetAllActiveWebFormByWebFormTypeId(int webFormTypeId);
        IList<WebFormModel> GetAllWebFormByLeadSourceId(int leadSourceId);
    }
}
