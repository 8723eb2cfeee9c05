/*
 * Entity for a view's stored filter value, page setting, sort column and sort type, default search
 * expansion and group column.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class CustomViewSetting : BaseModel<int?>
    {
        [Key]
        public int CustomViewSettingID { get; set; }

        public int? CustomViewID { get; set; }

        public string CustomViewFilterValue { get; set; }
        
        public int? CustomViewPageSetting { get; set; }

        public int? CustomViewSortingColumnName { get; set; }

        /// <summary>
        /// Sort type is limited to 50 characters.
        /// </summary>
        [MaxLength(50)]
        public string CustomViewSortingType { get; set; }

        public bool? SearchDefaultExpanded { get; set; }

        public int? GroupColumnID { get; set; }
    }
}
