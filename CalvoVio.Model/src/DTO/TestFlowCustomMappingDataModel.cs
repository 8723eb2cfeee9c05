/*
 * Maps one CSV field to a CRM field with a default value, tied to a mapping key by
 * TestFlowCustomMappingKeyID.
 */
namespace CalvoVio.Model.DTO
{
    public class TestFlowCustomMappingDataModel
    {
        public int TestFlowCustomMappingID { get; set; }
        public int TestFlowCustomMappingKeyID { get; set; }
        public string CsvField { get; set; }
        public string CrmField { get; set; }
        public string DefaultValueField { get; set; }
    }
}
