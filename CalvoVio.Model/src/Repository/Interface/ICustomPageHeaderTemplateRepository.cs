/*
 * Contract for custom page header templates: fetch by id, list, add, update, delete, and an
 * existence check on an alias. It also serves the template's rows: row templates assigned and not
 * assigned to a header, both filtered by a security key id, and the parameter list of a single
 * row.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;
namespace CalvoVio.Model.Repository.Interface
{
    public interface ICustomPageHeaderTemplateRepository
    {
        CustomPageHeaderTemplateModel GetCustomPageHeaderTemplateByCustomPageHeaderID(int customPageHeaderID);
        IList<CustomPageHeaderTemplateModel> GetALLCustomPageHeaderTemplate();
        int AddNewCustomPageHeaderTemplate(CustomPageHeaderTemplateModel customPageHeaderTemplateModel);
        bool UpdateCustomPageHeaderTemplate(CustomPageHeaderTemplateModel customPageHeaderTemplateModel);
        bool DeleteCustomPageHeaderTemplate(int customPageHeaderID);
        bool IsCustomPageHeaderTemplateExists(int customPageHeaderID, string headerTemplateAliase);
        IList<CustomPageRowTemplateModel> GetAssignRowTemplateToHeaderTemplate(int customPageHeaderID, int securityKeyId);
        IList<CustomPageRowTemplateModel> GetNotAssignRowTemplateToHeaderTemplate(int customPageHeaderID, int securityKeyId);
        CustomPageRowTemplateModel GetRowParameterListByCustomPageRowId(int customPageRowID);
        /// <summary>
        /// Returns an int looked up from a header id, not a model.
        /// </summary>
        int GetCusotmPageByCustomPageHeaderID(int customPageHeaderID);
    }
}
