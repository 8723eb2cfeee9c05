/*
 * Entity for a titled chart: query text, chart type link, security key link and active flag.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Entity class for FlexChart
    /// </summary>
    public class FlexChart:BaseModel<int?>
    {
        #region Properties
        [Key]
        public int FlexChartID { get; set; }
        public int SecurityKeyID { get; set; }
        /// <summary>
        /// Named ChartQueryData here, where Flex uses QueryData.
        /// </summary>
        public string ChartQueryData { get; set; }
        public string FlexChartTitle { get; set; }
        public bool IsActive { get; set; }
        public int FlexChartTypeID { get; set; }

        #endregion
    }
}
