/*
 * Describes a test scenario with an optional date span, an optional project ID and the test cases
 * it holds.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    
    public class TestScenario : BaseModel<int?>
    {
        public TestScenario()
        {
            // An empty HashSet makes TestCase non-null on a new instance, so cases can be added at
            // once.
            this.TestCase = new HashSet<TestCase>();
        }
        [Key]
        public int TestScenarioID { get; set; }
        public string TestScenarioName { get; set; }
        public string Description { get; set; }
        public string ExternalReference { get; set; }
        public Nullable<System.DateTime> StartDate { get; set; }
        public Nullable<System.DateTime> EndDate { get; set; }
        /// <summary>
        /// IsActive is nullable here, unlike most active flags in these entities, so a scenario may
        /// be neither active nor inactive.
        /// </summary>
        public Nullable<bool> IsActive { get; set; }
    
        public virtual ICollection<TestCase> TestCase { get; set; }
        public Nullable<int> TestProjectID { get; set; }
    }
}
