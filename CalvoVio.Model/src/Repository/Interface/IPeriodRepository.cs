namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for period records.
    /// </summary>
    public interface IPeriodRepository
    {
    }
}
