/*
 * A project type entity that holds only a name and an active flag.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace CalvoVio.DAL.Entity
{
    public class ProjectType : BaseModel<int?>
    {
        [Key]
        public int ProjectTypeID { get; set; }
        public string ProjectTypeName { get; set; }
        public bool IsActive { get; set; }
    }
}
