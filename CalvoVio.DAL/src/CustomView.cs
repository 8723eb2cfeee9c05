/*
 * Entity for a named view tied to an optional security key, with nullable default and multi-select
 * flags.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class CustomView : BaseModel<int?>
    {
        [Key]
        public int CustomViewID { get; set; }

        /// <summary>
        /// Validation rejects a null, empty or over-250-character name.
        /// </summary>
        [Required]
        [MaxLength(250)]
        public string CustomViewName { get; set; }

        public int? SecurityKeyID { get; set; }

        public bool? IsDefaultView { get; set; }

        public bool? IsRememberMultiSelect { get; set; }
    }
}
