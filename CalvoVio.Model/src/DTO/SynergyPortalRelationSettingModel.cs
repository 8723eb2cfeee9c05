/*
 * Describes one relation data source: where it lives, which columns act as key, visible, where and
 * sort columns, and how conditions treat case.
 */
namespace CalvoVio.Model.DTO
{
    public class SynergyPortalRelationSettingModel
    {
        public int SynergyPortalRelationSettingID { get; set; }
        public string DataSourceName { get; set; }
        public string VisibleColumnName { get; set; }
        public string SortOrder { get; set; }
        public string SortOrderColumn { get; set; }
        /// <summary>
        /// Plain bool, so it defaults to false when left unset.
        /// </summary>
        public bool ConditionCaseSensitive { get; set; }
        public string DatabaseConnection { get; set; }
        public string KeyColumnName { get; set; }
        public string DatabaseName { get; set; }
        public string WhereColumnName { get; set; }
    }
}
