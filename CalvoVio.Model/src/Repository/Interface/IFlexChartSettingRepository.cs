namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for flex chart setting records.
    /// </summary>
    public interface IFlexChartSettingRepository
    {
    }
}
