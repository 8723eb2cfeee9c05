/*
 * Holds one test case with its name, the ID of its test scenario, description, external reference
 * and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class TestCaseModel
    {
        public int TestCaseID { get; set; }
        public string TestCaseName { get; set; }
        /// <summary>
        /// Non-nullable, so a test case without a scenario carries 0.
        /// </summary>
        public int TestScenarioID { get; set; }
        public string Description { get; set; }
        public string ExternalReference { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
    }
}
