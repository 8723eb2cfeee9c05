/*
 * The top of the import tree: a scenario with its dates, active flag, reference and project,
 * holding test cases, each of which holds actions.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class ImportTestScenarioModel
    {
        public string TestScenarioName { get; set; }
        public string Description { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool? IsActive { get; set; }
        public string ExternalReference { get; set; }
        public int TestProjectID { get; set; }
        public List<ImportTestCaseModel> TestCaseModel { get; set; }
    }
}
