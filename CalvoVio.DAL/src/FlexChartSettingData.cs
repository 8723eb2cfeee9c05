/*
 * Same fields as FlexChartSetting plus SecurityKeyName, but with no base class.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class FlexChartSettingData
    {
        #region Properties
        [Key]
        public int FlexChartSettingID { get; set; }

        public int SecurityKeyID { get; set; }

        public string SecurityKeyName { get; set; }

        public bool EnableFlexGraphs { get; set; }
        #endregion
    }
}
