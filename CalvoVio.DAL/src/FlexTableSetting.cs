/*
 * Pairs a security key link with an EnableFlexTable bool that starts false; same shape as
 * FlexChartSetting.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class FlexTableSetting : BaseModel<int?>
    {
        #region Properties
        [Key]
        public int FlexTableSettingID { get; set; }

        public int SecurityKeyID { get; set; }

        public bool EnableFlexTable { get; set; }


        #endregion
    }
}
