/*
 * Declares a read-only contract that lists item types, resolves a type name to an int, and checks
 * an external reference.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface IItemTypeRepository
    {
        IList<ItemTypeModel> GetAllItemType();
        /// <summary>
        /// Callers must decide how to treat a name that matches no type.
        /// </summary>
        int GetItemTypeId(string ItemTypeName);
        bool IsExternalReferenceExists(string externalReference);
    }
}
