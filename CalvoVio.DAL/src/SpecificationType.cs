/*
 * Defines one specification kind, including the entity type it belongs to and input rules such as
 * a required flag and a pattern kept as text.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class SpecificationType : BaseModel<int?>
    {        
        [Key]
        public int SpecificationTypeID { get; set; }
        public string SpecificationName { get; set; }
        public int SpecificationEntityTypeID { get; set; }
        public int FieldTypeID { get; set; }//fieldTypes in step 3
        public string Description { get; set; }
        public bool Required { get; set; }//is required or not
        public string Regexp { get; set; }//regular expression
        public string Options { get; set; }
    }
}
