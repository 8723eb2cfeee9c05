namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for test case records.
    /// </summary>
    public interface ITestCaseRepository
    {
    }
}
