/*
 * Column setting of one custom view, naming the module column, whether it is visible, and who
 * created or changed it and when.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class CustomViewColumnSettingModel
    {
        /// <summary>
        /// The key is spelled as it stands, so a mapping of columns by name must use the same
        /// spelling.
        /// </summary>
        public int CustomeViewColumnSettingID { get; set; }
        public int? ModuleColumnID { get; set; }
        public int? CustomViewID { get; set; }
        public string ColumnName { get; set; }
        public int? ModuleID { get; set; }
        public bool? IsVisible { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
