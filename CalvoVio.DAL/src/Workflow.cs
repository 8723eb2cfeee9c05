/*
 * A top-level workflow with a name, a description, an active flag and an external reference
 * string. WorkflowTask rows carry its WorkFlowID.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class Workflow : BaseModel<int?>
    {
        [Key]
        public int WorkFlowID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }      
        public string ExternalReference { get; set; }
    }
}
