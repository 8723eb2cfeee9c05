/*
 * Pairs a search column name with a regular-expression string; the pattern is stored as text and
 * is not compiled here.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class SynergyPortalRelationSearchSetting
    {
        [Key]
        public int SynergyPortalRelationSearchSettingID { get; set; }
        public string SearchColumnName { get; set; }
        public string RegEx { get; set; }
    }
}
