namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for test flow custom mapping data records.
    /// </summary>
    public interface ITestFlowCustomMappingDataRepository
    {
    }
}
