/*
 * One imported test case with its name, reference and description, and the actions that come under
 * it.
 */
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class ImportTestCaseModel
    {
        public string TestCaseName { get; set; }
        public string ExternalReference { get; set; }
        public string Description { get; set; }
        public List<ImportTestActionModel> TestActionModel { get; set; }
    }
}
