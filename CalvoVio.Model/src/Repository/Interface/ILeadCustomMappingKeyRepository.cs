/*
 * Declares the contract to list lead custom mapping keys and to insert one by name, returning an
 * int.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface ILeadCustomMappingKeyRepository
    {
        /// <summary>
        /// Takes no arguments and returns a concrete List.
        /// </summary>
        List<LeadCustomMappingKeyModel> LeadCustomMappingKeyModellList();
        int IsInsertLeadCustomMappingKey(string CustomMappingName);
    }
}
