namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for dashboard configuration parameter records.
    /// </summary>
    public interface IDashboardConfigurationParameterRepository
    {
    }
}
