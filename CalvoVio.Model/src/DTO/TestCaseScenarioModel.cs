/*
 * Groups a test scenario's ID and name with a list of its test cases, which is null until
 * assigned.
 */
using System.Collections.Generic;
using CalvoVio.DAL;

namespace CalvoVio.Model.DTO
{
    public class TestCaseScenarioModel
    {
        public int TestScenarioID { get; set; }

        public string TestScenarioName { get; set; }

        public List<TestCaseModel> TestCases { get; set; }
    }

}
