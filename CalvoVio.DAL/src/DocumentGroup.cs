/*
 * Entity for a named document group with a plain active flag and a nullable deleted flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class DocumentGroup : BaseModel<int?>
    {
        [Key]
        public int DocumentGroupID { get; set; }
        public string DocumentGroupName { get; set; }
        public bool IsActive { get; set; }
        public bool? IsDeleted { get; set; }
    }
}
