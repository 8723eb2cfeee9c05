/*
 * A project priority entity with a name, an active flag and a color string.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace CalvoVio.DAL.Entity
{
    public class ProjectPrioritie : BaseModel<int?>
    {
        [Key]
        public int ProjectPriorityID { get; set; }
        public string ProjectPriorityName { get; set; }
        public bool IsActive { get; set; }
        public string Color { get; set; }
    }
}
