/*
 * Declares the contract for custom field templates of a web form: list by form id, lookup by
 * template id, add, update, delete and a name check.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWebFromCustomFieldTemplateRepository
    {
        IList<WebFromCustomFieldTemplateModel> GetAllWebFormCustomFieldTemplateByWebFormID(int webFormID);
        WebFromCustomFieldTemplateModel GetWebFormCustomFieldTemplateByTemplateID(int templateID);
        int AddNewWebFormCustomFieldTemplate(WebFromCustomFieldTemplateModel webFormCustomFieldTemplateModel);
        bool UpdateWebFormCustomFieldTemplate(WebFromCustomFieldTemplateModel webFormCustomFieldTemplateModel);
        bool DeleteWebFormCustomFieldTemplate(int templateID);
        /// <summary>
        /// Takes the template id, the form id and the name, so the name check is tied to one form.
        /// </summary>
        bool IsWebFromCustomFieldTemplateNameExists(int templateId, int webformId, string templateName);        
    }
}
