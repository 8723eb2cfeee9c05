namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for test flow custom mapping key records.
    /// </summary>
    public interface ITestFlowCustomMappingKeyRepository
    {
    }
}
