using System.ComponentModel.DataAnnotations;


namespace CalvoVio.DAL.Entity
{
    // <summary>
    // Entity class to handle chart types
    // </summary>

    public class FlexChartType
    {
        /// <summary>
        /// FlexChart.FlexChartTypeID holds values of this key.
        /// </summary>
        [Key]
        public int FlexChartTypeID { get; set; }

        public string FlexChartTypeName { get; set; }
    }
}
