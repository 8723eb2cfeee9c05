namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for flex chart permission records.
    /// </summary>
    public interface IFlexChartPermissionRepository
    {
    }
}
