/*
 * Maps one tab to a policy configuration; both TabID and the display order may be null.
 */
namespace CalvoVio.Model.DTO
{
    public class PolicyConfigurationTabModel
    {
        public int PolicyConfigurationTabID { get; set; }
        public int PolicyConfigurationID { get; set; }
        public int? DisplayOrder { get; set; }
        public int? TabID { get; set; }
    }
}
