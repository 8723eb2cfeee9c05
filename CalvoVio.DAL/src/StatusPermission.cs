using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Limits a status to a security key, user, group or role; every link is nullable.
    /// </summary>
    public class StatusPermission : BaseModel<int?>
    {
        #region-Public Properties

        /// <summary>
        /// StatusPermission Unique ID
        /// </summary>
        [Key]
        public int StatusPermissionID { get; set; }

        /// <summary>
        /// StatusPermission Foreign key of Status
        /// </summary>
        public int? StatusID { get; set; }

        /// <summary>
        /// Security Key ID
        /// </summary>
        public int? SecurityKeyID { get; set; }

        /// <summary>
        /// User ID
        /// </summary>
        public int? UserID { get; set; }

        /// <summary>
        /// SecuritySettingID
        /// </summary>
        public int? SecuritySettingID { get; set; }

        /// <summary>
        /// Group Records
        /// </summary>
        public int? GroupID { get; set; }

        /// <summary>
        /// RoleID
        /// </summary>
        public int? RoleID { get; set; }

        #endregion
    }
}
