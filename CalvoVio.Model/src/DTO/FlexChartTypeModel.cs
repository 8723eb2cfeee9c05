/*
 * Carries a flex chart type as a numeric ID paired with its display name.
 */
namespace CalvoVio.Model.DTO
{
    public class FlexChartTypeModel
    {
        public int FlexChartTypeID { get; set; }

        public string FlexChartTypeName { get; set; }
    }
}
