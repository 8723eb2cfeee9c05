namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for test action records.
    /// </summary>
    public interface ITestActionRepository
    {
    }
}
