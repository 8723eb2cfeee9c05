/*
 * Describes one test case within a scenario, given by TestScenarioID, and holds its TestAction
 * rows.
 */
namespace CalvoVio.DAL.Entity
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    
    public class TestCase : BaseModel<int?>
    {
        public TestCase()
        {
            // Starting with an empty HashSet makes TestAction non-null on a new instance, so Add
            // and enumeration work without a null check.
            this.TestAction = new HashSet<TestAction>();
        }
        [Key]
        public int TestCaseID { get; set; }
        public string TestCaseName { get; set; }
        public int TestScenarioID { get; set; }
        public string Description { get; set; }
        public string ExternalReference { get; set; }
    
        public virtual ICollection<TestAction> TestAction { get; set; }
    }
}
