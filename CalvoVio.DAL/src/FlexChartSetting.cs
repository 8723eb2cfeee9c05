/*
 * Pairs a security key link with an EnableFlexGraphs bool that starts false.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class FlexChartSetting:BaseModel<int?>
    {
        #region Properties
        [Key]
        public int FlexChartSettingID { get; set; }

        public int SecurityKeyID { get; set; }

        public bool EnableFlexGraphs { get; set; }


        #endregion
    }
}
