/*
 * Names one test project with an active flag; TestScenario rows refer to it by a nullable
 * TestProjectID.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class TestProject : BaseModel<int?>
    {
        [Key]
        public int TestProjectID { get; set; }
        public string TestProjectName { get; set; }
        public bool IsActive { get; set; }
    }
}
