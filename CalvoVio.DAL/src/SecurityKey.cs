using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Security key, also used as a menu entry; SecurityKeyParentID builds a tree, with null at the
    /// root.
    /// </summary>
    public class SecurityKey : BaseModel<int?>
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
        [Required, MaxLength(100)]
        public string SecurityKeyName { get; set; }

        /// <summary>
        /// SecurityKeyParentID
        /// </summary>
        public int? SecurityKeyParentID { get; set; }

        /// <summary>
        ///  GrantDenyFlag
        /// </summary>
        public bool GrantDenyFlag { get; set; }

        /// <summary>
        /// IsVisible
        /// </summary>
        public bool IsVisible { get; set; }

        /// <summary>
        /// IsPublic
        /// </summary>
        public bool IsPublic { get; set; }

        /// <summary>
        /// Menu
        /// </summary>
        public int Menu { get; set; }

        /// <summary>
        /// NavigationURL
        /// </summary>
        [MaxLength(200)]
        public string NavigationURL { get; set; }

        /// <summary>
        /// MenuIcon
        /// </summary>
        [MaxLength(200)]
        public string MenuIcon { get; set; }

        /// <summary>
        /// DisplayOrder
        /// </summary>
        public int? DisplayOrder { get; set; }

        #endregion
    }
}
