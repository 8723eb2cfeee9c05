/*
 * Entity for a named button placed on a tab and tied to a security key, with nullable active and
 * deleted flags.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class FlexButton:BaseModel<int?>
    {
        [Key]
        public int FlexButtonID { get; set; }
        public string Name { get; set; }
        public int TabID { get; set; }
        public int SecurityKeyID { get; set; }
        public bool? IsActive { get; set; }
        public string Description { get; set; }
        public bool? IsDeleted { get; set; }
    }
}
