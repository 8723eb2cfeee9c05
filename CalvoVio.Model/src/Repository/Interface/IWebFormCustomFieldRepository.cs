/*
 * Declares the contract for custom fields of a web form template: list by template id, lookup by
 * field id, add returning an int, and update and delete returning a bool.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWebFormCustomFieldRepository
    {
        IList<WebFormCustomFieldModel> GetAllWebFormCustomFieldTemplateByTemplateID(int webformCustomFieldTemplateID);
        WebFormCustomFieldModel GetWebFormCustomFieldByWebFromCustomFieldID(int webFormCustomFieldID);
        int AddNewWebFormCustomFields(WebFormCustomFieldModel webFormCustomFieldModel);
        bool UpdateWebFormCustomFields(WebFormCustomFieldModel webFormCustomFieldModel);
        bool DeleteWebFormCustomFields(int webFormCustomFieldID);
    }
}
