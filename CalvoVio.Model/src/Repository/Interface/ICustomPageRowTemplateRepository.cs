/*
 * Contract for custom page row templates: fetch one by id, list all or only those for a security
 * key id, add (returning an int), update, delete, and check whether a row template name exists
 * given an id.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
   public interface ICustomPageRowTemplateRepository
    {
        CustomPageRowTemplateModel GetCustomPageRowTemplateByCustomPageRowID(int customPageRowID);
        IList<CustomPageRowTemplateModel> GetAllCustomPageRowTemplate();
        int AddNewCustomPageRowTemplate(CustomPageRowTemplateModel custompagerowtemplateModel);
        bool UpdateCustomPageRowTemplate(CustomPageRowTemplateModel custompagerowtemplateModel);
        bool DeleteCustomPageRowTemplate(int customPageRowID);
        bool IsCustomPageRowTemplateNameExists(int customPageRowID, string rowtemplateName);
        IList<CustomPageRowTemplateModel> GetAllCustomPageRowTemplateBySecurityID(int securitykeyID);
    }
}
