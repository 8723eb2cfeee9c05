/*
 * Names one mapping set; TestFlowCustomMappingData rows point at it through
 * TestFlowCustomMappingKeyID.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    
    public class TestFlowCustomMappingKey
    {
        [Key]
        public int TestFlowCustomMappingKeyID { get; set; }
        public string TestFlowCustomMappingName { get; set; }
    }
}
