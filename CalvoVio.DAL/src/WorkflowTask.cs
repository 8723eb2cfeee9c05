/*
 * A task within a workflow, linked by WorkFlowID, with an optional event type and active and
 * deleted flags. Schedule is a plain DateTime, so an unset value reads as DateTime.MinValue.
 */
using System;
using System.ComponentModel.DataAnnotations;
namespace CalvoVio.DAL.Entity
{
    public class WorkflowTask : BaseModel<int?>
    {
        [Key]
        public int WorkFlowTaskID { get; set; }
        public int WorkFlowID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime Schedule { get; set; }
        public int? EventTypeID { get; set; }
        public bool IsActive { get; set; }
        public bool? IsDeleted { get; set; }
    }
}
