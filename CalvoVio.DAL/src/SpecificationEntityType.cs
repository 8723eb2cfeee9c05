/*
 * Lookup of specification entity types: an ID marked [Key] and a name.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class SpecificationEntityType : BaseModel<int?>
    {        
        [Key]
        public int SpecificationEntityTypeID { get; set; }
        public string SpecificationEntityTypeName { get; set; }
    }
}
