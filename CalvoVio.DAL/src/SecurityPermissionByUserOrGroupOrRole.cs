namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Read shape of a permission joined with its key; keyed by SecurityKeyID, so duplicate keys in
    /// results collapse into one entity when tracked.
    /// </summary>
    public class SecurityPermissionByUserOrGroupOrRole
    {
        /// <summary>
        /// SecurityKeyID
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key]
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
        /// GrantDenyFlag
        /// </summary>
        public bool GrantDenyFlag { get; set; }

        /// <summary>
        /// SecuritySettingID
        /// </summary>
        public int SecuritySettingID { get; set; }

        /// <summary>
        /// SecurityPermissionID
        /// </summary>
        public int SecurityPermissionID { get; set; }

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

        /// <summary>
        /// DisplayOrder
        /// </summary>
        public int? DisplayOrder { get; set; }
    }
}
