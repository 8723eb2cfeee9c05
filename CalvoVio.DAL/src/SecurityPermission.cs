using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Grants one security key under a setting; UserID, GroupID and RoleID are nullable, so any of
    /// them may be set.
    /// </summary>
    public class SecurityPermission:BaseModel<int?>
    {
        /// <summary>
        /// Security Permission ID
        /// </summary>
        [Key]
        public int SecurityPermissionID { get; set; }

        /// <summary>
        /// SecuritySettingID
        /// </summary>
        [Required]
        public int SecuritySettingID { get; set; }

        /// <summary>
        /// SecurityKeyID
        /// </summary>
        [Required]
        public int SecurityKeyID { get; set; }

        /// <summary>
        /// UserID
        /// </summary>
        public int? UserID { get; set; }

        /// <summary>
        /// GroupID
        /// </summary>
        public int? GroupID { get; set; }

        /// <summary>
        /// RoleID
        /// </summary>
        public int? RoleID { get; set; }
    }
}
