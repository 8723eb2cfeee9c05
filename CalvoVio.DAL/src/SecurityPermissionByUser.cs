using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Read shape of keys granted to a user; keyed by SecurityKeyID, so one row per key.
    /// </summary>
    public class SecurityPermissionByUser
    {
        #region-Public Properties

        /// <summary>
        /// SecurityKeyID
        /// </summary>
        [Key]
        public int SecurityKeyID { get; set; }

        /// <summary>
        /// SecurityKeyName
        /// </summary>
        [Required]
        public string SecurityKeyName { get; set; }

        /// <summary>
        /// IsPublic
        /// </summary>
        public bool IsPublic { get; set; }

        /// <summary>
        /// IsVisible
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// SecuritySettingID
        /// </summary>
        public int SecuritySettingID { get; set; }

        /// <summary>
        /// Menu
        /// </summary>
        public int Menu { get; set; }

        /// <summary>
        /// NavigationURL
        /// </summary>
        public string NavigationURL { get; set; }

        /// <summary>
        /// MenuIcon
        /// </summary>
        public string MenuIcon { get; set; }

        /// <summary>
        /// SecurityKeyParentID
        /// </summary>
        public int? SecurityKeyParentID { get; set; }

        /// <summary>
        /// DisplayOrder
        /// </summary>
        public int? DisplayOrder { get; set; }

        #endregion
    }
}
