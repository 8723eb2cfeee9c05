/*
 * A project category entity with a name, a color string and an active flag.
 */
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace CalvoVio.DAL.Entity
{
    public class ProjectCategorie : BaseModel<int?>
    {
        [Key]
        public int ProjectCategoryID { get; set; }
        public string ProjectCategoryName { get; set; }
        public string Color { get; set; }
        public bool IsActive { get; set; }
    }
}
