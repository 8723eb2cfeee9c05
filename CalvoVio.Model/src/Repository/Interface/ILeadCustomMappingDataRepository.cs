/*
 * Declares the contract to insert, update and list custom mapping data rows for a key id.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;

    public interface ILeadCustomMappingDataRepository
    {
        /// <summary>
        /// Insert and update share the same arguments, a key id and a List of
        /// ModuleFieldsRecorddata, and each returns a bool.
        /// </summary>
        bool IsInsertLeadCustomMappingData(int CustomDataKeyId, List<ModuleFieldsRecorddata> CustommappingData);
        bool IsUpdateLeadCustomMappingData(int CustomDataKeyId, List<ModuleFieldsRecorddata> CustommappingData);
        /// <summary>
        /// The bool flag selects the header variant of the listing.
        /// </summary>
        IList<ModuleFieldsRecorddata> listModuleFieldsRecorddata(int Id, bool isSetWithoutHeaderFlag);
    }
}
