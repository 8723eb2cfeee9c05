/*
 * Paging and sort state for a list view, made of a filter text, a sort column name, a bool sort
 * direction and the selected view. PageNo and PageSize are nullable, so callers must choose
 * defaults when they are absent.
 */
namespace CalvoVio.Model.DTO
{
    public class PageSettingModel
    {
        public string FilterValue { get; set; }
        public string ShortColumnName { get; set; }
        public bool ShortType { get; set; }
        public int? PageNo { get; set; }
        public int? PageSize { get; set; }
        public string selectedView { get; set; }
    }
}
