/*
 * Lookup entity naming a cover type under an int key, without audit fields.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class CoverType
    {
        [Key]
        public int CoverTypeID { get; set; }

        public string CoverTypeName { get; set; }
    }
}
