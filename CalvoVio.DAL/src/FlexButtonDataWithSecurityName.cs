/*
 * Same properties as FlexButton plus TabName and SecurityKeyName, strings carried next to TabID
 * and SecurityKeyID so one object holds both IDs and names.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class FlexButtonDataWithSecurityName:BaseModel<int?>
    {
        [Key]
        public int FlexButtonID { get; set; }
        public string Name { get; set; }
        public int TabID { get; set; }
        public string TabName { get; set; }
        public int SecurityKeyID { get; set; }
        public string SecurityKeyName { get; set; }
        public bool? IsActive { get; set; }
        public string Description { get; set; }
        public bool? IsDeleted { get; set; }
    }
}
