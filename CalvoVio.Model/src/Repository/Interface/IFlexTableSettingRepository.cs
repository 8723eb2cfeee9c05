/*
 * Declares the data-access contract for FlexTableSettingModel records: two module lists, an add
 * taking a full model, an update taking only an id, and a lookup by security key id.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;

    public interface IFlexTableSettingRepository
    {
        IList<FlexTableSettingModel> GetModuleAssignToFlex();
        IList<FlexTableSettingModel> GetModuleNotAssignToFlex();
        bool AddFlexTableSetting(FlexTableSettingModel flextablesettingModel);
        /// <summary>
        /// Only an integer reaches this update, so no field values travel with the call; whatever
        /// it changes must come from the id alone.
        /// </summary>
        bool UpdateFlexTableSetting(int flextablesettingId);
        FlexTableSettingModel GetFlexTableSettingBySecurityKeyID(int securitykeyId);
    }
}
