/*
 * Links a dimension, a user and a security setting; all three are plain ints, so unset ones read
 * as 0.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class DimensionUser:BaseModel<int?>
    {
         [Key]
        public int DimensionUserID { get; set; }
        public int DimensionID { get; set; }
        public int UserID { get; set; }
        public int SecuritySettingID { get; set; }
    }
}
