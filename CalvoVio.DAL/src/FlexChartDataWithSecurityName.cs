/*
 * Same properties as FlexChart plus SecurityKeyName and FlexChartTypeName, strings carried next to
 * SecurityKeyID and FlexChartTypeID so one object holds IDs and names.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class FlexChartDataWithSecurityName:BaseModel<int?>
    {
        #region Properties
        [Key]
        public int FlexChartID { get; set; }
        public int SecurityKeyID { get; set; }
        public string SecurityKeyName { get; set; }
        public string ChartQueryData { get; set; }
        public string FlexChartTitle { get; set; }
        public bool IsActive { get; set; }
        public int FlexChartTypeID { get; set; }
        public string FlexChartTypeName { get; set; }

        #endregion
    }
}
