namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for flex chart records.
    /// </summary>
    public interface IFlexChartRepository
    {
    }
}
