using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Role
    /// </summary>
    public partial class Role : BaseModel<int?>
    {
        /// <summary>
        /// Role ID
        /// </summary>
        [Key]
        public int RoleID { get; set; }


        /// <summary>
        /// Role Name
        /// </summary>
        [Required,MaxLength(100)]
        public string RoleName { get; set; }

        /// <summary>
        /// Nullable role options: null means not set.
        /// </summary>
        public bool? IsDimensionsRole { get; set; }

        public bool? AllowUserWizard { get; set; }

    }
}
