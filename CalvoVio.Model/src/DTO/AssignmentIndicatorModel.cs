/*
 * Links an assignment to an indicator at a display position, with the indicator's category ID and
 * the indicator and category names carried alongside.
 */
namespace CalvoVio.Model.DTO
{
    public class AssignmentIndicatorModel
    {
        public int AssignmentIndicatorID { get; set; }
        public int AssignmentID { get; set; }
        public int IndicatorID { get; set; }
        public int DisplayOrder { get; set; }
        public int IndicatorCategoryID { get; set; }
        public string IndicatorName { get; set; }
        public string CategoryName { get; set; }
    }
}
