/*
 * A named workflow trigger with a type and a security key. It has flags for insert and update, and
 * for active and deleted state; all are plain bools that default to false.
 */
using System.ComponentModel.DataAnnotations;
namespace CalvoVio.DAL.Entity
{
    public class WorkflowTrigger : BaseModel<int?>
    {
        [Key]
        public int WorkflowTriggerID { get; set; }
        public string WorkflowTriggerName { get; set; }
        public int SecurityKeyID { get; set; }
        public int WorkflowTriggerTypeId { get; set; }
        public bool IsInsert { get; set; }
        public bool IsUpdate { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
    }
}
