using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for test scenario records.
    /// </summary>
    public interface ITestScenarioRepository
    {
        IList<TestCaseScenarioModel> GetTestCaseAndScenariosForTestProject(int testProjectId);
    }
}
