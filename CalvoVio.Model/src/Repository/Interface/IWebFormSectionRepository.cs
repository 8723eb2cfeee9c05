/*
 * Declares the contract for web form sections: lookup by id, a full list, a list by form, add,
 * update, delete and a name check.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWebFormSectionRepository
    {
        WebFormSectionModel GetWebFormSectionByWebFormSectionID(int webFormSectionId);
        IList<WebFormSectionModel> GetAllWebFormSection();
        IList<WebFormSectionModel> GetAllWebFromSectionByWebFormId(int webFormId);
        int AddNewWebFormSection(WebFormSectionModel webFormSectionModel);
        bool UpdateWebFormSection(WebFormSectionModel webFormSectionModel);
        bool DeleteWebFormSection(int webFormSectionId);
        /// <summary>
        /// Takes the section id, the form id and the name, so the name check is tied to one form.
        /// </summary>
        bool IsWebFormSectionNameExists(int webFormSectionId, int webFormId, string webFormSectionName);
        
    }
}
