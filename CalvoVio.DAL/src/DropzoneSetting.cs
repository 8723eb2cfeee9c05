/*
 * Entity for a named dropzone setting with a required security key link and an active flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class DropzoneSetting:BaseModel<int?>
    {
        [Key]
         public int DropzoneSettingID { get; set; }
        public string DropzoneSettingName { get; set; }
        public int SecurityKeyID { get; set; }
        public bool IsActive { get; set; }
    }
}
