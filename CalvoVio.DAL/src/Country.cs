/*
 * Lookup entity for a country with its code, an input mask string and nullable active and deleted
 * flags.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class Country : BaseModel<int?>
    {
        [Key]
        public int CountryID { get; set; }

        public string CountryName { get; set; }

        public string InputMask { get; set; }

        public bool? IsActive { get; set; }

        public bool? IsDeleted { get; set; }

        public string CountryCode { get; set; }
    }
}
