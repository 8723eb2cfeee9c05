/*
 * Describes a group with a required name and two optional flags.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class Group : BaseModel<Nullable<int>>
    {
        [Key]
        public int GroupID { get; set; }

        /// <summary>
        /// Validation rejects a name that is null, empty or longer than 100 characters.
        /// </summary>
        [Required]
        [MaxLength(100)]
        public string GroupName { get; set; }

        public Nullable<bool> IsDimensionsGroup { get; set; }

        public Nullable<bool> AllowUserWizard { get; set; }
    }
}
