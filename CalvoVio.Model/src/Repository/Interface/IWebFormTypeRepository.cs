/*
 * Declares the contract for web form types: full and active lists, lookup, add, update, delete, a
 * second id-only update and a name check.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWebFormTypeRepository
    {
        IList<WebFormTypeModel> GetAllWebFormTypes();
        IList<WebFormTypeModel> GetAllActiveWebFormTypes();
        WebFormTypeModel GetWebFormTypeByWebFormTypeID(int webFormTypeId);
        int AddNewWebFormType(WebFormTypeModel webFormTypeModel);
        bool UpdateWebFormType(WebFormTypeModel webFormTypeModel);
        bool DeleteWebFormType(int webFormTypeId);
        /// <summary>
        /// Takes the type id together with the name.
        /// </summary>
        bool IsWebFormTypeExists(int webFormTypeId, string webFormTypeName);
        bool UpdateIsDeletedWebFormType(int webFormTypeId);
    }
}
