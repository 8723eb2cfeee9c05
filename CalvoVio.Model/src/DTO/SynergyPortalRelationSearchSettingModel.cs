/*
 * Pairs a column name with a RegEx string, stored as given without validation.
 */
namespace CalvoVio.Model.DTO
{
    public class SynergyPortalRelationSearchSettingModel
    {
        public int SynergyPortalRelationSearchSettingID { get; set; }
        public string SearchColumnName { get; set; }
        public string RegEx { get; set; }
    }
}
