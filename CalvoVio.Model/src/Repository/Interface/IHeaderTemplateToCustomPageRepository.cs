/*
 * Declares the contract that links header templates to custom pages: add a link, remove one, and
 * list links by custom page id.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface IHeaderTemplateToCustomPageRepository
    {
        bool AddHeaderTemplateToCustomPage(HeaderTemplateToCustomPageModel headertemplatetocustompageModel);
        /// <summary>
        /// Returns void, unlike the add, so callers get no success flag back; it needs both the
        /// header id and the custom page id.
        /// </summary>
        void DeleteHeaderTemplateCustomPageToHeaderTemplate(int customPageHeaderID, int custompageID);
        IList<HeaderTemplateToCustomPageModel> GetAllHeaderTemplateByCustomPageID(int custompageID);
       
    }
}
