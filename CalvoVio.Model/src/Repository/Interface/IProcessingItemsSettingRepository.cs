/*
 * Declares read-only access to processing item settings: the full list or one entry by ID.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IProcessingItemsSettingRepository
    {
        IList<ProcessingItemsSettingModel> GetAllProcessingItemsSetting();
        ProcessingItemsSettingModel GetProcessingItemsSettingByID(int Id);
    }
}
