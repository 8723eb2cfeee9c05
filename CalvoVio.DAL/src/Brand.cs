/*
 * Entity for a brand with name, description, a required active flag, a nullable deleted flag and
 * an external reference.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class Brand : BaseModel<int?>
    {
        [Key]
        public int BrandID { get; set; }

        public string BrandName { get; set; }

        public string BrandDescription { get; set; }

        public bool IsActive { get; set; }

        public bool? IsDeleted { get; set; }
        public string ExternalReference { get; set; }

    }
}
