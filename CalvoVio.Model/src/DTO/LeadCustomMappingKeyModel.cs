/*
 * Pairs a CustomMappingIKeyID with its mapping name.
 */
namespace CalvoVio.Model.DTO
{
    public class LeadCustomMappingKeyModel
    {
        public int CustomMappingIKeyID { get; set; }
        public string CustomMappingName { get; set; }
    }
}
