/*
 * Names one mapping set; LeadCustomMappingData rows share its CustomMappingIKeyID.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

public class LeadCustomMappingKey
    {
        [Key]
        public int CustomMappingIKeyID { get; set; }
        public string CustomMappingName { get; set; }
    }
}
