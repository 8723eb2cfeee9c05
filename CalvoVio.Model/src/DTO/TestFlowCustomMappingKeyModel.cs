/*
 * Names one custom mapping key that mapping rows refer to by ID.
 */
namespace CalvoVio.Model.DTO
{
    public class TestFlowCustomMappingKeyModel
    {
        public int TestFlowCustomMappingKeyID { get; set; }
        public string TestFlowCustomMappingName { get; set; }
    }
}
