/*
 * Bundles a test case and its scenario names and descriptions with a list of their test actions.
 */
using System.Collections.Generic;
namespace CalvoVio.Model.DTO
{
    public class TestActionWithScenarioModel
    {

        public string TestCaseName { get; set; }

        public string TestCaseDescription { get; set; }

        public string TestScenarioName { get; set; }

        public string TestScenarioDescription { get; set; }

        /// <summary>
        /// Null until a caller assigns a list.
        /// </summary>
        public List<TestActionModel> TestActions { get; set; }
    
    }
}
