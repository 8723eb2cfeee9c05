using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Read shape of one security key; Menu is nullable here, unlike SecurityKey.
    /// </summary>
    public class SecurityKeyDetailById : BaseModel<int?>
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
        /// Menu
        /// </summary>
        public int? Menu { get; set; }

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

        /// <summary>
        /// GrantDenyFlag
        /// </summary>
        public bool GrantDenyFlag { get; set; }

        #endregion
    }
}
