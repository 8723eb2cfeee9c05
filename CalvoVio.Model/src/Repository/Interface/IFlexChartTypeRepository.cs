namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for flex chart type records.
    /// </summary>
    public interface IFlexChartTypeRepository
    {
    }
}
