/*
 * Maps one CsvField to a CrmField with a default value, grouped under a LeadCustomMappingKey
 * through CustomMappingIKeyID.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

public class LeadCustomMappingData
    {
        [Key]
        public int CustomMappingID { get; set; }
        public int CustomMappingIKeyID { get; set; }
        public string CsvField { get; set; }
        public string CrmField { get; set; }
        public string DefaultValueField { get; set; }
    }
}
