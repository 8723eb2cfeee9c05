/*
 * Describes a relation lookup by its connection, database and data source names. It names the key,
 * visible, sort and where columns and gives a sort order.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class SynergyPortalRelationSetting
    {
        [Key]
        public int SynergyPortalRelationSettingID { get; set; }
        public string DataSourceName { get; set; }
        public string VisibleColumnName { get; set; }
        public string SortOrder { get; set; }
        public string SortOrderColumn { get; set; }
        /// <summary>
        /// ConditionCaseSensitive is a non-nullable bool, so it is false when unset.
        /// </summary>
        public bool ConditionCaseSensitive { get; set; }
        public string DatabaseConnection { get; set; }
        public string KeyColumnName { get; set; }
        public string DatabaseName { get; set; }
        public string WhereColumnName { get; set; }
    }
}
