/*
 * Display settings of one custom view, such as its setting value, page setting, sort column and
 * direction, and grouping column.
 */
namespace CalvoVio.Model.DTO
{
    public class CustomViewSettingModel
    {
        public int CustomViewSettingID { get; set; }
        public int? CustomViewID { get; set; }
        public string CustomViewSettingValue { get; set; }
        public int? CustomViewPageSetting { get; set; }
        /// <summary>
        /// This is typed int?, so it holds a number rather than the text of a column name.
        /// </summary>
        public int? CustomViewSortingColumnName { get; set; }
        public bool? SearchDefaultExpanded { get; set; }
        public string CustomViewSortingType { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public int? GroupColumnID { get; set; }
    }
}
