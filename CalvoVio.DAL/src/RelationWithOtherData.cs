/*
 * Flat record describing one relation together with its relation type's ID and name, a linked user
 * ID and a nullable active flag; it also inherits the members of BaseModel<int?>.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class RelationWithOtherData : BaseModel<int?>
    {
        [Key]
        public int RelationID { get; set; }

        public string RelationName { get; set; }

        public string EmailAddress { get; set; }

        public string ExternalReference { get; set; }

        public int? RelationTypeID { get; set; }

        public string RelationTypeName { get; set; }

        public string DisplayName { get; set; }

        public int? UserID { get; set; }

        public bool? IsActive { get; set; }
    }
}
