/*
 * Same properties as DropzoneSetting plus SecurityKeyName, a string carried next to SecurityKeyID.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
   public  class DropzoneSettingOtherData:BaseModel<int?>
    {
       [Key]
        public int DropzoneSettingID { get; set; }
        public string DropzoneSettingName { get; set; }
        public int SecurityKeyID { get; set; }
        public string SecurityKeyName { get; set; }
        public bool IsActive { get; set; }
    }
}
