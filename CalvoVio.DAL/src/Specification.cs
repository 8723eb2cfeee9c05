/*
 * Stores one specification value as a string against an entity identified by EntityID and
 * EntityTypeID, with its kind given by SpecificationTypeID.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class Specification : BaseModel<int?>
    {
        [Key]
        public int SpecificationID { get; set; }
        public int SpecificationTypeID { get; set; }
        public int? RelationID { get; set; }
        public string SpecificationValue { get; set; }
        public int EntityID { get; set; }
        public int EntityTypeID { get; set; }
    }
}
