/*
 * Declares the contract to read and update a FlowmailerSettingModel; the getter takes no
 * arguments, so callers cannot choose which record it reads.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;


    public interface IFlowmailerSettingRepository
    {
        FlowmailerSettingModel GetFlowmailerSetting();
        bool UpdateFlowmailerSetting(FlowmailerSettingModel flowmailerSettingModel);
    }
}
