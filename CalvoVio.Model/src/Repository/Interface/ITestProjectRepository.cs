namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for test project records.
    /// </summary>
    public interface ITestProjectRepository
    {
    }
}
