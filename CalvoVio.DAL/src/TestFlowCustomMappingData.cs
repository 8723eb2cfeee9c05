/*
 * Maps one CSV field to one CRM field with a default value. It is grouped under a
 * TestFlowCustomMappingKey through its ID.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class TestFlowCustomMappingData
    {
        [Key]
        public int TestFlowCustomMappingID { get; set; }
        public int TestFlowCustomMappingKeyID { get; set; }
        public string CsvField { get; set; }
        public string CrmField { get; set; }
        public string DefaultValueField { get; set; }
    }
}
